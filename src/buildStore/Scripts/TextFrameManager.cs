/*
 * Runs a modal text frame over the store editor: the frame scales and fades in with a black
 * backing panel, then one content pack is shown inside it. Each button handler acts only while the
 * event manager's text-frame touch flag is true, clears it at once, plays a sound and starts a
 * coroutine. Coroutines that swap packs set that flag again when the new pack appears, while
 * closing hands touch back to the main screen. Saving first asks the event manager to check the
 * store data and shows the matching error pack when the check fails.
 */
using UnityEngine;
using System.Collections;

namespace buildStore {
	public class TextFrameManager : MonoBehaviour {
		//参照型
		private GetClass getClass;

		//ゲームオブジェクト参照型
		public GameObject textFrame_L;			//枠のゲームオブジェクト
		public GameObject blackBackPanelForTF;	//黒バックは枠と一緒に行動する

		public GameObject askSavePack;			//保存するかを尋ねる
		public GameObject noneRailPack;			//保存できない場合(Railがない)
		public GameObject railErrorPack;		//保存できない場合(Railの繋がりがおかしい)
		public GameObject noneDecoPack;			//保存できない場合(使えるテーブルと椅子がない)
		public GameObject noneCharaPack;		//保存できない場合(店員がいない・店員が動けない)
		public GameObject rulePack;

		public GameObject htp_PageA01Pack;
		public GameObject htp_PageA02Pack;
		public GameObject htp_PageB01Pack;
		public GameObject htp_PageB02Pack;

		//////////////////////// get set
		private bool isTouchActive_MainScreen
		{
			// Both flags are stored on the event manager, so every script that reads them sees
			// these writes; these accessors throw until Start has filled getClass.
			get{return getClass.eventManager.isTouchActive_MainScreen;}
			set{getClass.eventManager.isTouchActive_MainScreen = value;}
		}
		private bool isTouchActive_TextFrame
		{
			get{return getClass.eventManager.isTouchActive_TextFrame;}
			set{getClass.eventManager.isTouchActive_TextFrame = value;}
		}

		////////////////////////
		//枠と黒バックだけの表示・非表示
		public void display_FrameOnly(){
			textFrame_L.SetActive (true);
			// Starting from alpha 0 and scale 0.9 every time makes the pop-in look the same even
			// when the frame was shown before; both tweens last 0.3 seconds.
			ChangeObjectKit.alpha(textFrame_L,0f);
			textFrame_L.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
			iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(1f,1f, true, 0.3f,0f, iTween.EaseType.easeOutQuad));
			FadeKit.AlphaTo (textFrame_L, 1f, 0.3f, 0f, false);
		}

		private IEnumerator hide_FrameOnly_IE(){
			iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(0.8f, 0.8f, true, 0.2f,0f, iTween.EaseType.linear));
			FadeKit.AlphaTo (textFrame_L, 0f, 0.2f, 0f, false);
			// Waiting 0.25 seconds lets the 0.2-second shrink to 0.8 and the fade finish before
			// the frame is deactivated; display_FrameOnly resets the scale the next time.
			yield return new WaitForSeconds(0.25f);
			textFrame_L.SetActive (false);
		}

		public void display_BlackBackPanelOnly(){
			blackBackPanelForTF.SetActive (true);
			ChangeObjectKit.alpha(blackBackPanelForTF,0f);
			FadeKit.AlphaTo (blackBackPanelForTF, 0.49019608f, 0.3f, 0f, false);
		}

		private IEnumerator hide_BlackBackPanelOnly_IE(){
			FadeKit.AlphaTo (blackBackPanelForTF, 0f, 0.2f, 0f, false);
			yield return new WaitForSeconds(0.25f);
			blackBackPanelForTF.SetActive (false);
		}

		//枠と黒バックとパックがセットの表示・非表示
		public IEnumerator display_AnyPackWithFrame_IE(GameObject pack){
			// Being an IEnumerator, this does nothing unless run with StartCoroutine. The
			// text-frame flag is set last, so taps during the fade-in are ignored.
			display_FrameOnly ();
			display_BlackBackPanelOnly();
			yield return new WaitForSeconds(0.3f);		//枠と黒バックの表示を待ってからパックを表示する
			pack.SetActive (true);
			isTouchActive_TextFrame = true;
		}

		private IEnumerator hide_AnyPackWithFrame_IE(GameObject pack){
			// The frame and the backing fade in their own coroutines while the pack disappears at
			// once. After 0.3 seconds, past their 0.25-second deactivation, the main screen takes
			// touches again. The text-frame flag stays false, as the calling handler cleared it.
			StartCoroutine(hide_FrameOnly_IE ());
			StartCoroutine(hide_BlackBackPanelOnly_IE ());
			pack.SetActive (false);
			yield return new WaitForSeconds(0.3f);
			isTouchActive_MainScreen = true;
		}

		//非表示にしてから表示パックをかえる場合
		private IEnumerator change_DisplayPack_IE(GameObject hidePack, GameObject displayPack){
			// The frame stays up: the old pack vanishes, the new one appears 0.2 seconds later,
			// and only then do its buttons respond.
			hidePack.SetActive (false);
			yield return new WaitForSeconds(0.2f);
			displayPack.SetActive (true);
			isTouchActive_TextFrame = true;
		}

		/////////////////////////////// AskSave　保存してNORVANIXへ戻るか
		//ボタンでの処理
		public void touchDown_AskSave_NO(){
			// Clearing the flag before anything else turns further taps on the frame into no-ops
			// until a coroutine sets it again.
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (getClass.eventManager.changeSceneToNORVANIX_IE ());	//保存せずに戻る
			}
		}

		public void touchDown_AskSave_YES(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				// Example: a NoneRail answer swaps askSavePack for noneRailPack inside the same
				// frame, and that pack's CLOSE handler then hides everything; only NoProblem saves
				// and leaves.
				EventManager.CheckData checkAnswer = getClass.eventManager.checkDataForSave ();
				if (checkAnswer == EventManager.CheckData.NoProblem) {
					getClass.storeData.saveAsMyStore ();
					StartCoroutine (getClass.eventManager.changeSceneToNORVANIX_IE ());
				} else if (checkAnswer == EventManager.CheckData.NoneRail) {
					StartCoroutine (change_DisplayPack_IE (askSavePack, noneRailPack));
				} else if (checkAnswer == EventManager.CheckData.RailError) {
					StartCoroutine (change_DisplayPack_IE (askSavePack, railErrorPack));
				} else if (checkAnswer == EventManager.CheckData.NoneDeco) {
					StartCoroutine (change_DisplayPack_IE (askSavePack, noneDecoPack));
				} else if (checkAnswer == EventManager.CheckData.NoneChara) {
					StartCoroutine (change_DisplayPack_IE (askSavePack, noneCharaPack));
				}
			}
		}

		/////////////////////////////// 保存できない場合　編集に戻る
		//ボタンでの処理
		public void touchDown_NoneRail_CLOSE(){
			// The four error packs close the whole frame instead of going back to the question,
			// which returns touch to the main screen.
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (noneRailPack));
			}
		}

		public void touchDown_RailError_CLOSE(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (railErrorPack));
			}
		}

		public void touchDown_NoneDeco_CLOSE(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (noneDecoPack));
			}
		}

		public void touchDown_NoneChara_CLOSE(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (noneCharaPack));
			}
		}

		/////////////////////////////// Rule
		//ボタンでの処理
		public void touchDown_Rule_CLOSE(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (rulePack));
			}
		}

		/////////////////////////////// howToPlay
		//ボタンでの処理
		public void touchDown_HTP_PageA01_NEXT(){
			// The how-to-play guide has two pairs of pages, A and B. NEXT and BACK swap pages
			// inside the open frame, and only page 02's OK closes it.
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (change_DisplayPack_IE (htp_PageA01Pack,htp_PageA02Pack));
			}
		}

		public void touchDown_HTP_PageA02_BACK(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (change_DisplayPack_IE (htp_PageA02Pack,htp_PageA01Pack));
			}
		}

		public void touchDown_HTP_PageA02_OK(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (htp_PageA02Pack));
			}
		}

		public void touchDown_HTP_PageB01_NEXT(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (change_DisplayPack_IE (htp_PageB01Pack,htp_PageB02Pack));
			}
		}

		public void touchDown_HTP_PageB02_BACK(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (change_DisplayPack_IE (htp_PageB02Pack,htp_PageB01Pack));
			}
		}

		public void touchDown_HTP_PageB02_OK(){
			if (isTouchActive_TextFrame) {
				isTouchActive_TextFrame = false;
				Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
				StartCoroutine (hide_AnyPackWithFrame_IE (htp_PageB02Pack));
			}
		}

		///////////////////////////////
		void Start () {
			// Every handler and property reaches the event manager and the audio list through
			// getClass, so none of them works before this has run.
			getClass = GetClass.self;	//インスタンスの格納
		}
	}
}
