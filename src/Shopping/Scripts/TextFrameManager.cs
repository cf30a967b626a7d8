/*
 * Handles the plus and minus buttons of the buy-quantity slider. While text-frame touch is enabled
 * on EventManager, each press moves the slider by one and plays a confirm sound, or plays an error
 * sound at the limit.
 */
using UnityEngine;

using UnityEngine.UI;

namespace shopping {
public class TextFrameManager : MonoBehaviour {

	//┏━━━━━━━━━━━━━━━━━━━━━━┓
	//┃　ファイル内参照用プロパティ宣言  ┃
	//┗━━━━━━━━━━━━━━━━━━━━━━┛
	private GetClass getClass;


	//┏━━━━━━━━━━━━━━━━━━━━━━┓
	//┃　プロパティ宣言　　　　　　　　　　　　　　　┃
	//┗━━━━━━━━━━━━━━━━━━━━━━┛
	private bool isTouchActive_MainScreen{
		get{return getClass.eventManager.isTouchActive_MainScreen;}
		set{getClass.eventManager.isTouchActive_MainScreen = value;}
	}
	private bool isTouchActive_TextFrame{
		get{return getClass.eventManager.isTouchActive_TextFrame;}
		set{getClass.eventManager.isTouchActive_TextFrame = value;}
	} 


	//┏━━━━━━━━━━━━━━━━━━━━━━┓
	//┃　ゲームオブジェクト参照用プロパティ宣言　　　┃
	//┗━━━━━━━━━━━━━━━━━━━━━━┛
	public GameObject bsf_Slider;



	public void touchDown_BSF_PlusOne(){ if(isTouchActive_TextFrame){
		Slider sliderScript = bsf_Slider.GetComponent<Slider>();

		if(sliderScript.value < sliderScript.maxValue){
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			sliderScript.value ++ ;
		}else{
			Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
		}


	}}
	public void touchDown_BSF_MinusOne(){ if(isTouchActive_TextFrame){
		Slider sliderScript = bsf_Slider.GetComponent<Slider>();
		
		// The lower limit is 1, not the slider's minValue: at a value of 2 a press drops it to 1,
		// and at 1 the press is refused.
		if( 2 <= sliderScript.value ){
			Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
			sliderScript.value -- ;
		}else{
			Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
		}
	}}


    void Start(){
		// Start runs after Awake, so GetClass.self is already set here.
		getClass = GetClass.self;
    }


}

}
