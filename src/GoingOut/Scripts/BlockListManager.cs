/*
 * Runs the blocked-user list screen. Start takes getClass from GetClass.self and blockDict from
 * UserData.blockUserDict, so every handler depends on Start having run first. Tapping an entry
 * stores its ID and opens the removal prompt through TextFrameManager. After removal, the entry is
 * dropped, the scroll list is rebuilt and the dictionary is written back to UserData. Each handler
 * first checks the shared main-screen touch flag and then clears it, so repeated taps are ignored
 * until some later step turns touch back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using fishing;

namespace goingOut {

    public class BlockListManager : MonoBehaviour {

        GetClass getClass;

        /// <summary>
        /// Both flags forward to EventManager, which in turn forwards to ActiveManager, so every
        /// manager reads and writes the same touch state.
        /// </summary>
        bool isTouchActive_MainScreen {
            get => getClass.eventManager.isTouchActive_MainScreen;
            set => getClass.eventManager.isTouchActive_MainScreen = value;
        }
        bool isTouchActive_TextFrame {
            get => getClass.eventManager.isTouchActive_TextFrame;
            set => getClass.eventManager.isTouchActive_TextFrame = value;
        }

        public GameObject listPack;
        public BlockScrollManager blockScrollManager;

        public Dictionary<string, string> blockDict;

        /// <summary>
        /// Relies on touchDown_CHOOSE_FromList having stored choosedBlockID beforehand; assigning
        /// blockDict back to UserData.blockUserDict publishes the edited dictionary through that
        /// property.
        /// </summary>
        public void upDateListAfterRemoveBlockUser() {
            blockDict.Remove(choosedBlockID);
            blockScrollManager.remakeList();
            UserData.blockUserDict = blockDict;
        }

        /// <summary>
        /// Hides this list, waits 0.2 s, shows the friend list, then turns main-screen touch back
        /// on after touchDown_BACK_FromList switched it off.
        /// </summary>
        IEnumerator display_FriendList_IE() {
            blockScrollManager.resetInPanelPosition();
            listPack.SetActive(false);
            yield return new WaitForSeconds(0.2f);
            getClass.friendListManager.listPack.SetActive(true);
            isTouchActive_MainScreen = true;
        }

        public void touchDown_BACK_FromList() {
            if (isTouchActive_MainScreen) {
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                StartCoroutine(display_FriendList_IE());
            }
        }

        /// <summary>
        /// ID read from the tapped item's idText and kept until upDateListAfterRemoveBlockUser
        /// removes it.
        /// </summary>
        string choosedBlockID = string.Empty;

        /// <summary>
        /// Main-screen touch stays off after this, and nothing here turns it back on; the removal
        /// prompt that opens next is left to carry the flow forward.
        /// </summary>
        public void touchDown_CHOOSE_FromList(ItemBaseData_Friend ibd) {
            if (isTouchActive_MainScreen) {
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                choosedBlockID = ibd.idText.text;
                StartCoroutine(getClass.textFrameManager
                    .display_AnyPackWithFrame_IE(
                        getClass.textFrameManager.askRemoveBlockPack)
                );
            }
        }

        void Start() {
            getClass = GetClass.self;
            blockDict = UserData.blockUserDict;
        }
    }

}
