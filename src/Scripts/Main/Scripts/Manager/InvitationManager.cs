/*
 * Drives the invitation menu: claiming rewards for new invitations, sharing the player's login ID
 * through Twitter or LINE, and registering another player's ID. Most touch handlers check and then
 * take the main-screen touch lock held by eventManager, so one tap starts only one action. They
 * then hand off to a coroutine or to a textFrameManager dialog. Rewards and registration write
 * straight into UserData and then refresh the visible counters. Start sets getClass and chooses
 * which menu parts are visible, so getClass is null until Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

namespace goingOut
{
    public class InvitationManager : MonoBehaviour
    {
        // --- property ---
        GetClass getClass;

        // --- public ---
        public GameObject menuPack;
        public GameObject androidSubPackOfMenu;
        public GameObject iOS_SubPackOfMenu;
        public Text allInvitationText;
        public Text myIdText;
        public GameObject rewardBtn;
        public GameObject whoBtn;

        public GameObject looksForPack;
        public InputField inputField;

        // --- property ---
        private bool isTouchActive_MainScreen
        {
            // Reads and writes the flag stored on eventManager, so this lock is shared with the
            // other screens that read the same flag.
            get { return getClass.eventManager.isTouchActive_MainScreen; }
            set { getClass.eventManager.isTouchActive_MainScreen = value; }
        }

        private bool isTouchActive_TextFrame
        {
            get { return getClass.eventManager.isTouchActive_TextFrame; }
            set { getClass.eventManager.isTouchActive_TextFrame = value; }
        }

        // --- method ---
        // メニュー
        public void touchDown_Menu_Reward()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Number of invitations not yet claimed; zero shows the no-reward dialog instead of
            // granting anything.
            var newInvitationNumber = UserData.newInvitationNumber;

            if (newInvitationNumber == 0)
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.noneInvitationRewardPack));
                return;
            }

            StartCoroutine(giveToNewRewardOfInvitation_IE(newInvitationNumber));
        }//touchDown_Menu_Reward

        public void touchDown_Menu_Who()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Swaps menuPack for the ID entry screen through eventManager's pack-change coroutine.
            StartCoroutine(getClass.eventManager.change_DisplayPack_IE(menuPack, looksForPack));

        }//touchDown_Menu_Who

        public void touchDown_Menu_BACK()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;

            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // The first menu's text is refreshed before that menu is shown again, so it reflects
            // values changed on this screen.
            getClass.firstMenuManager.upDateAllText();
            StartCoroutine(getClass.eventManager.change_DisplayPack_IE(menuPack, getClass.firstMenuManager.firstMenuPack));
        }//touchDown_Menu_BACK

        public void touchDown_Menu_Twitter()
        {
            // Only checks the lock and never takes it; the share page is opened with
            // Application.OpenURL.
            if (isTouchActive_MainScreen == false) { return; }

            var inviteMessage = string.Empty;

            // The message language follows the system language, and the text embeds
            // UserData.loginID so the reader can enter it when registering.
            if (CheckKit.isJapaneseSystem == true)
            {
                inviteMessage = "もりのなかま公式アプリ『ジャッキーのお寿司屋さん』が可愛くて面白い！"
                    + "遊ぶ時は、この招待ID【" + UserData.loginID + "】を使ってね！ iOS版 http://ios.app.example/invite And版 http://android.app.example/invite #もりのなかま";
            }
            else
            {
                inviteMessage = "This app is fun and cute! "
                    + "If you also play, use this invitation ID! [" + UserData.loginID + "] <Sushi-bars - the forest friends> "
                    + "iOS http://ios.app.example/invite Android http://android.app.example/invite";
            }

            // The whole message is URL-escaped and appended as the text parameter of Twitter's
            // tweet intent.
            Application.OpenURL("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(inviteMessage));
        }//touchDown_Menu_Twitter

        public void touchDown_Menu_LINE()
        {
            if (isTouchActive_MainScreen == false) { return; }

            var inviteMessage = string.Empty;

            if (CheckKit.isJapaneseSystem == true)
            {
                inviteMessage = "もりのなかま公式アプリ『ジャッキーのお寿司屋さん』が可愛くて面白い！"
                    + "遊ぶ時は、この招待ID【" + UserData.loginID + "】を使ってね！ iOS版 http://ios.app.example/invite And版 http://android.app.example/invite";
            }
            else
            {
                inviteMessage = "This app is fun and cute! "
                    + "If you also play, use this invitation ID! [" + UserData.loginID + "] <Sushi-bars - the forest friends> "
                    + "iOS http://ios.app.example/invite Android http://android.app.example/invite";
            }

            // Same message as the Twitter version minus the hashtag, escaped explicitly as UTF-8
            // for LINE's share URL.
            Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(inviteMessage, Encoding.UTF8));
        }//touchDown_Menu_LINE




        // --- 受取処理
        public IEnumerator giveToNewRewardOfInvitation_IE(int newReward)
        {
            // Rewards are tiered by the running total. Each new invitation counted while the total
            // is 10 or less gives 10 tickets and 2 diamonds, and later ones give 1 ticket.
            // Example: a total of 9 with 3 new ones runs at 9 and 10 (20 tickets, 4 diamonds),
            // then at 11 (1 ticket). That gives 21 tickets, 4 diamonds and a new total of 12.
            var totalReward = UserData.totalInvitationNumber;

            var getTickets = 0;
            var getDiamond = 0;
            getClass.textFrameManager.newInvitationNumberText.text = newReward.ToString();
            // The dialog starts while the sums are computed; the stocks change only after the 0.2
            // second wait below.
            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.getNewInvitaitonPack));

            while (newReward > 0)
            {
                if (totalReward <= 10)
                {
                    getTickets += 10;
                    getDiamond += 2;
                }
                else
                {
                    getTickets += 1;
                }

                totalReward += 1;
                newReward -= 1;
            }

            yield return new WaitForSeconds(0.2f);

            UserData.specialTicketStock += getTickets;

            // The diamond counter is redrawn only when diamonds were earned.
            if( getDiamond > 0 )
            {
                UserData.diamondStock += getDiamond;
                getClass.subAreaManager.upDateTextOfDiamond();
            }

            // Clearing the pending count and storing the advanced total keeps the same invitations
            // from being paid twice and puts later ones in the right tier.
            UserData.newInvitationNumber = 0;
            UserData.totalInvitationNumber = totalReward;

            allInvitationText.text = totalReward.ToString();

            Audio2dPlayerKit.playSE(getClass.audioList.getItemSE01);


        }//giveToNewRewardOfInvitation_IE



        // 来てくれないかな画面
        public void touchDown_LooksFor_Decision()
        {
            if (isTouchActive_MainScreen == false) { return; }

            // The entered ID must be exactly 11 characters and must differ from the player's own
            // ID. Otherwise an error sound plays and the lock stays free.
            if( (inputField.text.Length != 11)
                || (inputField.text == UserData.loginID) )
            {
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                return;
            }

            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            StartCoroutine(registeredTheInvitationId_IE());
        }//touchDown_LooksFor_Decision

        public void touchDown_LooksFor_BACK()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;

            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Swaps back from the ID entry screen to menuPack.
            StartCoroutine(getClass.eventManager.change_DisplayPack_IE(looksForPack, menuPack));

        }//touchDown_LooksFor_BACK

        // 招待ＩＤ登録
        public IEnumerator registeredTheInvitationId_IE()
        {
            // After a 0.3 second pause, shows the connecting screen and starts the server call. It
            // then polls NCMB_Kit.isRunning every half second until the call finishes.
            yield return new WaitForSeconds(0.3f);

            getClass.loadingScreenPlayer.display_ConnectingToServerScreen();

            NCMB_Kit.registeredTheInvitation(inputField.text);

            while (NCMB_Kit.isRunning == true)
            {
                yield return new WaitForSeconds(0.5f);
            }

            getClass.loadingScreenPlayer.hide_Screen();

            // Failure and OffLine each show their own dialog and end without granting anything;
            // any other result counts as success.
            if (NCMB_Kit.result == NCMB_Kit.ResultType.Failure)
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.notFoundTargetIdPack));
                yield break;
            }
            else if( NCMB_Kit.result == NCMB_Kit.ResultType.OffLine )
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.offLinePack));
                yield break;
            }


            // Success grants 5 diamonds and 10 tickets and clears the unregistered flag, which
            // Start reads to hide the who button on later runs.
            UserData.diamondStock += 5;
            UserData.specialTicketStock += 10;
            UserData.isMyInvitationUnregistered = false;
            getClass.subAreaManager.upDateTextOfDiamond();


            whoBtn.SetActive(false);
            looksForPack.SetActive(false);

            // 自動で、フレンドリストに追加
            getClass.friendListManager.friendDict = UserData.friendDict;
            // Takes the friend dictionary from UserData and rebuilds the friend scroll list from
            // it.
            getClass.friendListManager.friendScrollManager.remakeList();

            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.registerInvitationPack));

            yield return new WaitForSeconds(0.2f);

            // The menu returns after a 0.2 second pause, with the who button and ID screen now
            // hidden.
            menuPack.SetActive(true);

            Audio2dPlayerKit.playSE(getClass.audioList.getItemSE01);

        }//registeredTheInvitationId_IE




        private void Start()
        {
            getClass = GetClass.self;

            // Players who already registered an ID get no who button.
            if( UserData.isMyInvitationUnregistered == false )
            {
                whoBtn.SetActive(false);
            }

            // The invitation-events flag picks which menu sub-pack appears; without events the
            // reward button is also hidden.
            if( UserData.isActiveInvitationEvents == true )
            {
                androidSubPackOfMenu.SetActive(true);
            }
            else
            {
                iOS_SubPackOfMenu.SetActive(true);
                rewardBtn.SetActive(false);
            }

            myIdText.text = UserData.loginID;

            allInvitationText.text = UserData.totalInvitationNumber.ToString();


        }//Start

    }//InvitationManager

}//namespace
