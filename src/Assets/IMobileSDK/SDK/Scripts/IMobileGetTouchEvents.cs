using UnityEngine;

/// <summary>
/// Registers under this GameObject's name, and endGetEvents removes by name. Rename the object only
/// while it is unregistered.
/// </summary>
public class IMobileGetTouchEvents : MonoBehaviour {
	public bool isActive;

	//adSpotが活性化状態になった時に
	//どこからの呼び出しでも動くように設定できる。
	public void startGetEvents () {
		IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);
	}

	public void endGetEvents () {
		IMobileSdkAdsUnityPlugin.removeObserver(this.gameObject.name);
	}

	//iMobile TouchEvent用
	private void imobileSdkAdsSpotDidClick (string value) {
		
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
