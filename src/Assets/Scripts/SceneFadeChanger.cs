/*
 * Fades the screen to fadeColor, loads a scene by name and fades back. Static start and
 * startToBeforeScene pass a scene name to the single instance in self. That instance records the
 * current scene as nameOfBeforeScene and runs the TransScene coroutine. The coroutine raises
 * setAlpha to 1 over firstTime seconds, loads the scene, starts a queued BGM if there is one, and
 * then lowers setAlpha to 0 over secondTime seconds. OnGUI paints a full-screen overlay at that
 * alpha whenever isFading is set. playBGM_AfterDisplay only queues a track for the next
 * transition.
 */
using UnityEngine;
using System.Collections;
public class SceneFadeChanger : MonoBehaviour
{	
	static SceneFadeChanger self;
    /// <summary>
    /// Only the RGB part is kept, because OnGUI overwrites alpha from setAlpha every frame.
    /// </summary>
    public Color fadeColor = Color.black;
    private float setAlpha;
    private bool isFading = false; 
    private bool isPlayNewBGM_After = false;
    private string bgmFileName;
    private float bgmVolume;
    private float bgmPitchSpeed;
	
	//このゲームの全てのシーンから呼ばれる前のシーンの名前
	public static string nameOfBeforeScene {get; private set;}

	/// <summary>
    /// 次のシーンに行くシーンフェードを起動する
    /// </summary>
    /// <param name="sceneName">次のシーン名</param>
    /// <param name="firstTime">フェードインする時間</param>
    /// <param name="secondTime">引いていく時間</param>
	public static void start(string sceneName, float firstTime, float secondTime){
		if (self == null) {//全てのシーンで起動されるべきスクリプトなのに、見つからなかったら
			//エラー発生
			Debug.Log ("ERROR! SceneFadeChangerScript : None self");
		} else {
			self.changeToNewScene(sceneName, firstTime, secondTime);
		}
	}

	/// <summary>
	/// 前のシーンへ戻るシーンフェードを起動する
	/// </summary>
	/// <param name="firstTime">フェードインする時間</param>
	/// <param name="secondTime">引いていく時間</param>
	public static void startToBeforeScene(float firstTime, float secondTime){
		if (self == null) {//全てのシーンで起動されるべきスクリプトなのに、見つからなかったら
			//エラー発生
			Debug.Log ("ERROR! SceneFadeChangerScript : None self");
		} else {
			// changeToNewScene overwrites nameOfBeforeScene, so repeated calls alternate between
			// the last two scenes: after A to B, going back loads A and records B.
			self.changeToNewScene(nameOfBeforeScene, firstTime, secondTime);
		}
	}

	/// <summary>
	/// シーンフェードがブラックアウトした瞬間、新しいBGMを再生する。
	/// ※ただし、次のシーンフェードで新しいBGMが再生される場合、意味をなさない。
	/// </summary>
	public static void playBGM_AfterDisplay(string bgmName, float volume, float pitchSpeed){
		if (self == null) {//全てのシーンで起動されるべきスクリプトなのに、見つからなかったら
			//エラー発生
			Debug.Log ("ERROR! SceneFadeChangerScript : None self");
		} else {
			//フラグ
			self.isPlayNewBGM_After = true;
			//再生BGMの情報を保存
			self.bgmFileName = bgmName;
			// Stored until the next TransScene reaches its load, which is where the track is
			// played.
			self.bgmVolume = volume;
			self.bgmPitchSpeed = pitchSpeed;
		}
	}

	void changeToNewScene(string sceneName, float firstTime, float secondTime)
	{
		//以前のシーンを記算
		nameOfBeforeScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name;

		//プライベートメソッドのコルーチンを展開。
		//シーン変更はコルーチン内部で行われる。
		StartCoroutine(TransScene(sceneName, firstTime, secondTime));
	}

	//シーン切り替え
	IEnumerator TransScene(string sceneName, float firstTime, float secondTime)
	{
		// this will make it fade down slowly
		isFading = true;
		// This is the alpha change per second. For example, firstTime 0.5 gives 2 per second,
		// about 0.033 per frame at 60 fps, so alpha reaches 1 in roughly 30 frames. A firstTime of
		// 0 gives infinity, and the loop ends after one frame.
		float SecondChangeAlpha = 1.0f / firstTime;
		setAlpha = 0;

		//firstTime秒の間、フレーム毎に変更率を計算して、描画し続けることで、フェードする。
		while( setAlpha < 1){
			setAlpha = SecondChangeAlpha * Time.deltaTime + setAlpha;
			yield return null; 
		}
		// Clamped because the last step usually overshoots 1.
		setAlpha = 1;
        
		// シーンをロード
		Resources.UnloadUnusedAssets();
		// The rest of this coroutine runs only if this object outlives the scene load. The yield
		// below lets the new scene take over before the BGM and the fade-out.
		UnityEngine.SceneManagement.SceneManager.LoadScene (sceneName);
		// newSceneでは画面は真っ黒

		//シーンの更新が済んだら
		yield return null;

        //ブラックアウトした時、新しいBGMを起動する
        if (isPlayNewBGM_After) {
            Audio2dPlayerKit.playBGM(bgmFileName, bgmVolume, bgmPitchSpeed);
            // Cleared so the queued track plays only once.
            isPlayNewBGM_After = false;
        }

		// this will make it fade up quickly
		SecondChangeAlpha = -1.0f / secondTime;
		// The negative rate brings alpha from 1 back to 0 over secondTime seconds.
		while( setAlpha > 0){
			setAlpha = SecondChangeAlpha * Time.deltaTime + setAlpha;
			yield return null; 
		}
		setAlpha = 0;
		isFading = false;
	}

	void Awake(){
		//self変数にスクリプトをアタッチする
		if (self == null) {//self変数にスクリプトが無ければ
			//self変数にこのスクリプトを代入
			self = this;
		} else {//self変数に既にこのスクリプトが入っているなら
			//このスクリプトを破壊
			Destroy(this);
			return;
		}
	}
    
    void OnGUI()
    {
    	//OnGUIの呼び出しによる描画実行の中で、フェード作業を行う
 
        if (isFading){
            // GUI.color tints the white texture, so the overlay takes fadeColor's RGB at the
            // current alpha.
            fadeColor.a = setAlpha;
            GUI.color = fadeColor;
            //1ﾋﾟｸｾﾙの白い画像を元に、描画
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
        }
    }
}
