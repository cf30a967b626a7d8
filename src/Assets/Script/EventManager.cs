/*
 * Drives the store screen's menu flow. Public touchDown_ handlers play a sound effect, then do one
 * of three things: start a scene change, open a help page through textFrameManager, or run a
 * coroutine that swaps which menu pack is active (first menu, choose-type menu or other list).
 * Every handler shares isTouchActive_MainScreen as a one-shot gate: it runs only while the flag is
 * true and clears it at once, and the coroutines that finish a swap set it back. Components are
 * reached through the GetClass locator captured in Start. startUpScene_IE opens the screen,
 * showing help page A the first time and otherwise enabling touch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

namespace norvanix {
    public class EventManager : MonoBehaviour {

        /// <summary>
        /// Filled in Start from GetClass.self; every handler and coroutine dereferences it, so none
        /// of them may run before Start.
        /// </summary>
        GetClass getClass;
         
		/// <summary>
		/// Touch gate for the main screen: true means the next handler may act. It is false until
		/// startUpScene_IE or a later step sets it.
		/// </summary>
		public bool isTouchActive_MainScreen;
		public bool isTouchActive_TextFrame;



		public void touchDown_FirstMenu_Build(){

			// Checking and clearing the flag in the same call drops repeated taps while the sound
			// and transition run; the same pattern opens every handler below.
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
            	// The gate is not reopened on this path, so touches stay blocked while the scene
            	// fades out.
            	StartCoroutine( changeSceneToStoreEditor_IE() );
			}
		}


		public void touchDown_FirstMenu_Buy(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				// Stock data is loaded before the choose-type menu is shown, so it is in place
				// when a type is picked.
				getClass.partsListManager.loadStockData();
				StartCoroutine( display_ChooseTypeMenu_IE() );
			}
		}


		public void touchDown_FirstMenu_HELP(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );

				// Opens help page A in the text frame; nothing in this class turns the gate back
				// on after this call.
				getClass.textFrameManager.display_AnyPackWithFrame( getClass.textFrameManager.htp_PageA01Pack );
			}
		}



		public void touchDown_FirstMenu_BACK(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				StartCoroutine( changeSceneToMainMenu_IE() );
			}
		}


		/// <summary>
		/// Hides the first menu, waits 0.3 s, then shows the choose-type menu; the gap keeps both
		/// packs from being visible together.
		/// </summary>
		IEnumerator display_ChooseTypeMenu_IE(){

			getClass.getHierarchy.firstMenuPack.SetActive( false );
			yield return new WaitForSeconds( 0.3f );

			getClass.getHierarchy.chooseTypeMenuPack.SetActive( true );

            // htp ここから
            if ( UserData.isFirstPlay_NORVANIX_B ) {
                // The first-play flag is cleared before page B opens, so later visits in the same
                // run skip the help and take the else branch instead.
                UserData.isFirstPlay_NORVANIX_B = false;
                getClass.textFrameManager.display_AnyPackWithFrame( getClass.textFrameManager.htp_PageB01Pack );
            } else {
				// Touch is re-enabled only when no help page was opened here.
				isTouchActive_MainScreen = true;
			}
		}

		/// <summary>
		/// Reverse of display_ChooseTypeMenu_IE, ending with touch enabled again.
		/// </summary>
		IEnumerator hide_ChooseTypeMenu_IE(){

			getClass.getHierarchy.chooseTypeMenuPack.SetActive( false );
			yield return new WaitForSeconds( 0.3f );

			getClass.getHierarchy.firstMenuPack.SetActive( true );
			isTouchActive_MainScreen = true;
		}


		public void touchDown_ChooseTypeMenu_HELP(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );

				// get htpPageB から取得
				getClass.textFrameManager.display_AnyPackWithFrame( getClass.textFrameManager.htp_PageB01Pack );
			}
		}


		public void touchDown_ChooseTypeMenu_BACK(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
            	StartCoroutine( hide_ChooseTypeMenu_IE() );
			}
		}





		public void touchDown_CTM_Entrance(){
			
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				// choosedType is set before the list coroutine starts, so the list coroutine has
				// the chosen type when it runs. The other type handlers below differ only in this
				// value.
				getClass.partsListManager.choosedType = PartsListManager.InteriorType.Hall;
				// The coroutine belongs to partsListManager but is started on this component, so
				// it runs under this EventManager's lifetime.
				StartCoroutine( getClass.partsListManager.display_ItemList_IE() );
			}
		}



		public void touchDown_CTM_Wall(){
			
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				getClass.partsListManager.choosedType = PartsListManager.InteriorType.Wall;
				StartCoroutine( getClass.partsListManager.display_ItemList_IE() );
			}
		}



		public void touchDown_CTM_Floor(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				getClass.partsListManager.choosedType = PartsListManager.InteriorType.Floor;
				StartCoroutine( getClass.partsListManager.display_ItemList_IE() );
			}
		}



		public void touchDown_CTM_Rail(){
			
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				getClass.partsListManager.choosedType = PartsListManager.InteriorType.Rail;
				StartCoroutine( getClass.partsListManager.display_ItemList_IE() );
			}
		}



		public void touchDown_CTM_Deco(){
			
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				getClass.partsListManager.choosedType = PartsListManager.InteriorType.Deco;
				StartCoroutine( getClass.partsListManager.display_ItemList_IE() );
			}
		}



		public void touchDown_CTM_Chara(){
			
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				getClass.partsListManager.choosedType = PartsListManager.InteriorType.Chara;
				StartCoroutine( getClass.partsListManager.display_ItemList_IE() );
			}
		}




		public void touchDown_CTM_Other(){
			
			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;

				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				// The Other button shows a separate list pack instead of the parts item list.
				StartCoroutine( display_OtherList_IE() );
			}
		}





		/// <summary>
		/// Swaps the choose-type menu for the other list and shows the buy backdrop. It fades the
		/// menu backdrop out, disables it, and only then re-enables touch.
		/// </summary>
		IEnumerator display_OtherList_IE(){

			getClass.getHierarchy.chooseTypeMenuPack.SetActive( false );

			getClass.getHierarchy.otherListPack.SetActive( true );

			getClass.getHierarchy.backImagePanelForBuy.SetActive( true );
			// Waits one frame after activating the packs before upDateList runs on them.
			yield return null;

			getClass.otherListManager.upDateList();
			
            getClass.subAreaManager.display_Frame();

			FadeKit.AlphaTo( getClass.getHierarchy.backImagePanelForMenu, 0.0f, 0.4f, 0.0f, false );

			// The 0.45 s wait outlasts the 0.4 passed to AlphaTo, so the backdrop is disabled only
			// after its fade.
			yield return new WaitForSeconds( 0.45f );
			getClass.getHierarchy.backImagePanelForMenu.SetActive( false );

			isTouchActive_MainScreen = true;
		}





		/// <summary>
		/// Runs display_OtherList_IE in reverse. The menu backdrop fades back in over the list
		/// first, and the list is torn down only while it is covered.
		/// </summary>
		IEnumerator hide_OtherList_IE(){

			// OutTransition
			getClass.getHierarchy.backImagePanelForMenu.SetActive( true );
			FadeKit.AlphaTo( getClass.getHierarchy.backImagePanelForMenu, 1.0f, 0.4f, 0.0f, false );
			getClass.subAreaManager.hide_Frame();
			yield return new WaitForSeconds( 0.45f );

			// Next, the scroll slide is awaited, the scroll panel is reset and the list pack is
			// hidden, in that order, before the choose-type menu returns.
			getClass.getHierarchy.backImagePanelForBuy.SetActive( false );

			// 下へのスリップを停止する
			yield return StartCoroutine(getClass.otherListManager.stopSlipOfScrollRect() );
			// スクロールパネルの位置をリセットする
			getClass.otherListManager.resetInPanelPosition();
            // OtherListPackを非表示
            getClass.getHierarchy.otherListPack.SetActive( false );

			// Touch is enabled last, after all packs are in their final state.
			getClass.getHierarchy.chooseTypeMenuPack.SetActive( true );

			// touch 有効化
			isTouchActive_MainScreen = true;
		}


		// choose Type Menu へ戻る
		public void touchDown_OL_BackToChooseTypeMenu(){

			if( isTouchActive_MainScreen ){
				isTouchActive_MainScreen = false;
				
				Audio2dPlayerKit.playSE( getClass.audioList.pikonSE01 );
				StartCoroutine( hide_OtherList_IE() );
			}
		}



		/// <summary>
		/// Each scene-change coroutine waits 0.2 s before calling SceneFadeChanger.start with 0.5 s
		/// out and in.
		/// </summary>
		public IEnumerator changeSceneToStoreEditor_IE(){
			yield return new WaitForSeconds( 0.20f );
			SceneFadeChanger.start( SceneName.storeEditor, 0.5f, 0.5f );
		}
		public IEnumerator changeSceneToPurchase_IE(){
			yield return new WaitForSeconds( 0.20f );
			Audio2dPlayerKit.fadeOutBGM( 0.4f, 0.0f );
			SceneFadeChanger.start( SceneName.purchase, 0.5f, 0.5f );
		}
		public IEnumerator changeSceneToMainMenu_IE(){
			yield return new WaitForSeconds( 0.20f );
			Audio2dPlayerKit.fadeOutBGM( 0.4f, 0.0f );
			// Schedules the title BGM to play once the main menu is displayed, after the current
			// BGM fades out.
			SceneFadeChanger.playBGM_AfterDisplay( "TitleBGM_Dova_Porisupikaderi", 0.4f, 1.0f );
			SceneFadeChanger.start( SceneName.mainMenu, 0.5f, 0.5f );
		}



        /// <summary>
        /// Runs 0.5 s after Start; on first play it opens help page A once and clears the flag,
        /// otherwise it enables touch.
        /// </summary>
        IEnumerator startUpScene_IE(){
			yield return new WaitForSeconds( 0.5f );

			if( UserData.isFirstPlay_NORVANIX_A ){
                UserData.isFirstPlay_NORVANIX_A = false;
                getClass.textFrameManager.display_AnyPackWithFrame( getClass.textFrameManager.htp_PageA01Pack );
            } else {
                isTouchActive_MainScreen = true;
            }
        }

        // Use this for initialization
        void Start () {
            // GetClass.self is set in GetClass.Awake. Unity runs Awake before Start for objects
            // present at load, so this lookup relies on that order.
            getClass = GetClass.self;
            StartCoroutine( startUpScene_IE() );
        }

        // Update is called once per frame
        void Update() {

        }
    }
}
