/*
 * Detects the running platform and the screen geometry at startup and exposes them as static
 * read-only properties. Awake on the first instance resets every platform and orientation flag and
 * calls upDateAllInformation. That method sets the platform flags and then calls
 * upDateScreenInformation, which fills in the real pixel size, a density-scaled working size
 * (debugScreenSize) and the centres of both. upDateScreenInformation can be called again on its
 * own, but it relies on the platform flags already being set. isLogInDebugMode reads an inspector
 * field of the first instance and returns false when no instance exists.
 */
using UnityEngine;

public class BodyInformation : MonoBehaviour {
	static BodyInformation self;
	public bool isLogInDebugMode_ = false;
	
	public static bool isPlaying_iOS {get; private set;}
	public static bool isPlaying_iPhone {get; private set;}
	public static bool isPlaying_iPad {get; private set;}
	public static bool isRetinaDisplay {get; private set;}
	
	public static bool isPlaying_Android {get; private set;}

	public static bool isPlaying_Windows {get; private set;}
	public static bool isPlaying_MacOS_X {get; private set;}
	public static bool isPlaying_PC {get; private set;}

	public static bool isPlaying_EditorMode {get; private set;}

	/// <summary>
	/// Plain width/height pair. The static backing fields are changed in place, and because this is
	/// a struct, the properties hand out copies.
	/// </summary>
	public struct size{
		public int w;
		public int h;
	};

	public static bool isScreenPortrait {get; private set;}
	public static bool isScreenLandscape {get; private set;}
	
	static size realScreenSize_ = new size();
	public static size realScreenSize{ get{return realScreenSize_;} }
	
	static size debugScreenSize_ = new size();
	public static size debugScreenSize{ get{return debugScreenSize_;} }
    
	static Vector2 realScreenCenter_ = new Vector2();
	public static Vector2 realScreenCenter{ get{return realScreenCenter_;} }
	
	static Vector2 debugScreenCenter_ = new Vector2();
	public static Vector2 debugScreenCenter{ get{return debugScreenCenter_;} }
    
	public static bool isLogInDebugMode {
		get {
			bool isLog = false;

			if (self != null) {
				isLog = self.isLogInDebugMode_;
			}

			return isLog;
		}
	}

	public static void upDateAllInformation(){
		//プラットフォーム情報を更新
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			// Only one of iPad or iPhone is set, depending on whether SystemInfo.deviceModel
			// contains "iPad".
			isPlaying_iOS = true;
			
			if(SystemInfo.deviceModel.Contains("iPad")){
				isPlaying_iPad = true;
			}else{
				isPlaying_iPhone = true;
			}
			
		}else if(Application.platform == RuntimePlatform.Android){
			isPlaying_Android = true;
			
		}else if(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor){
			// The editor platforms are included here, so editor runs also count as PC.
			isPlaying_Windows = true;
			isPlaying_PC = true;
			
		}else if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor){
			isPlaying_MacOS_X = true;
			isPlaying_PC = true;
		}
		
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor){
			isPlaying_EditorMode = true;
		}
		
		upDateScreenInformation();
	}
	
	public static void upDateScreenInformation(){
		//では実画面・取扱い画面の両情報を更新
		realScreenSize_.w = Screen.width;
		realScreenSize_.h = Screen.height;
		// A square screen counts as portrait, because only a strictly greater width means
		// landscape.
		if(realScreenSize_.w > realScreenSize_.h){
			isScreenLandscape = true;
			isScreenPortrait = false;
		}else{
			isScreenPortrait = true;
			isScreenLandscape = false;
		}

		Debug.Log (realScreenSize_.w);
		Debug.Log (realScreenSize_.h);

		if(isPlaying_iOS){
			if(isPlaying_iPhone){
				// On iPhone a width of at least 640 counts as retina; on other iOS devices the
				// width must be above 770. Retina halves the working size, e.g. 1536x2048 gives
				// 768x1024.
				if(realScreenSize_.w >= 640){
					isRetinaDisplay = true;
				}
			}else{
				if(realScreenSize_.w > 770){
					isRetinaDisplay = true;
				}
			}
			
			if(isRetinaDisplay){
				debugScreenSize_.w = realScreenSize_.w / 2;
				debugScreenSize_.h = realScreenSize_.h / 2;
			}else{
				debugScreenSize_.w = realScreenSize_.w;
				debugScreenSize_.h = realScreenSize_.h;
			}
		}
		
		if(isPlaying_Android){
            //精度の低い??データを呼び出しているので、正確じゃなくなる
            float scale = 0;
            // Reads the display density through Android's DisplayMetrics over JNI, and each Java
            // wrapper is disposed by its using block. The working size is the real size divided by
            // the density, truncated to int, e.g. 1080x1920 at density 3.0 gives 360x640.
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
                using(AndroidJavaClass cls_DisplayMetrics = new AndroidJavaClass("android.util.DisplayMetrics")){
                    using(AndroidJavaObject obj_DisplayMetrics = new AndroidJavaObject("android.util.DisplayMetrics")){
                        using(AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
                            using(AndroidJavaObject obj_WindowManager = obj_Activity.Call<AndroidJavaObject>("getWindowManager")){
                                using(AndroidJavaObject obj_Display = obj_WindowManager.Call<AndroidJavaObject>("getDefaultDisplay")){
                                    obj_Display.Call("getMetrics", obj_DisplayMetrics);

                                    scale = obj_DisplayMetrics.Get<float>("density");
                                }
                            }
                        }
                    }
                }
            }
			
			// If the density stays 0, the working size keeps its previous values, which are zero
			// on the first run.
			if(scale != 0){
				debugScreenSize_.w = (int)(realScreenSize_.w / scale);
				debugScreenSize_.h = (int)(realScreenSize_.h / scale);
			}
		}
		
		// Runs last, so editor and desktop always use the real size and override anything set
		// above.
		if(isPlaying_EditorMode || isPlaying_PC){
			debugScreenSize_.w = realScreenSize_.w;
			debugScreenSize_.h = realScreenSize_.h;
		}
		
		// Halves are taken in integer arithmetic and then stored as floats, e.g. a width of 1081
		// gives a centre x of 540.
		realScreenCenter_.x = realScreenSize_.w/2;
		realScreenCenter_.y = realScreenSize_.h/2;
		debugScreenCenter_.x = debugScreenSize_.w/2;
		debugScreenCenter_.y = debugScreenSize_.h/2;
	}

	void Awake(){

		if (self == null) {
			// Resetting first matters because upDateAllInformation only ever sets flags to true,
			// and static values persist after this object is gone.
			self = this;

			//静的定数は初期化されないため、それぞれ明示的に初期化
			isPlaying_iOS = false;
			isPlaying_iPhone = false;
			isPlaying_iPad = false;
			isRetinaDisplay = false;
			
			isPlaying_Android = false;
			
			isPlaying_Windows = false;
			isPlaying_MacOS_X = false;
			isPlaying_PC = false;
			
			isPlaying_EditorMode = false;
			
			isScreenPortrait = false;
			isScreenLandscape = false;
			
			upDateAllInformation();
		} else {
			// A later instance removes only this component, leaving the first instance's data in
			// place.
			Destroy(this);
			return;
		}
	}
}
