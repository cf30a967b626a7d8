/*
 * Starts the purchase scene and leaves it. Start turns every ActiveManager flag off and plays the
 * scene BGM. Only after 0.5 seconds does it turn main-screen touches back on, so taps during the
 * opening are ignored. changeSceneToMainMenu_IE is started from MainMenuManager.touchDown_Back: it
 * waits 0.2 seconds, fades the BGM out over 0.4 seconds, queues the title BGM and hands over to
 * SceneFadeChanger.
 */
using UnityEngine;
using System.Collections;

namespace purchase
{
    public class EventManager : MonoBehaviour
    {
        GetClass getClass;

        // MainScreenのtouchActiveを変更・取得する
        public bool isTouchActive_MainScreen
        {
            set
            {
                ActiveManager.isTouchActive_MainPanel = value;
            }
            get
            {
                return ActiveManager.isTouchActive_MainPanel;
            }
        }
        
        // TextFrameのtouchActiveを変更・取得する
        bool isTouchActive_TextFrame
        {
            set
            {
                ActiveManager.isTouchActive_TextFrame = value;
            }
            get
            {
                return ActiveManager.isTouchActive_TextFrame;
            }
        }

        // 3dAreaのtouchActiveを変更・取得する
        bool isTouchActive_3dArea
        {
            set
            {
                ActiveManager.isTouchActive_3dArea = value;
            }
            get
            {
                return ActiveManager.isTouchActive_3dArea;
            }
        }


        // MainMenuに戻るのコルーチン
        public IEnumerator changeSceneToMainMenu_IE()
        {
            // Runs on whichever component called StartCoroutine with it, which is MainMenuManager
            // in the shown code.
            yield return new WaitForSeconds(0.2f);
            // BGMをフェードアウト
            Audio2dPlayerKit.fadeOutBGM(0.4f, 0f);
            // 画面表示後に再生するBGMを準備
            SceneFadeChanger.playBGM_AfterDisplay("TitleBGM_Dova_Porisupikaderi", 0.4f, 1.0f);

            // mainMenuシーンに切り替える
            SceneFadeChanger.start(SceneName.mainMenu, 0.5f, 0.5f);
        }

        // ゲームの開始スタートアップ
        IEnumerator startUpScene_IE()
        {
            // BGMを再生
            Audio2dPlayerKit.playBGM(BgmName.purchase_01, 0.5f, 1.0f);

            // 再生時間待つ
            yield return new WaitForSeconds(0.5f);

            // MainScreenとMainButtonをタップ可能にする
            isTouchActive_MainScreen = true;
        }


        /// <summary>
        /// Clears every ActiveManager flag before startUpScene_IE, which turns only the main-screen
        /// flag back on after its wait.
        /// </summary>
        void Start()
        {
            // クラスを獲得
            getClass = GetClass.self;

            // すべてのアイテムを非表示にする。外部から必要なオブジェクトを呼び出しシステム上有効にする
            ActiveManager.changeAllActiveState(false);

            // ゲームの開始スタートアップ
            StartCoroutine(startUpScene_IE());
        }
    }
}
