/*
 * Runs the message box: a list of received messages, a read view for one message, and actions on
 * that message. Those actions are visiting the sender's shop, adding the sender as a friend or
 * block entry, and deleting. showingMailIndex is set when a list item is tapped and is the index
 * every read-view action uses. Each change to messageList is assigned back to UserData.messageBox,
 * and the scroll list is rebuilt after removals. Touch handlers take the main-screen lock held by
 * eventManager; the transition coroutines release it once the new screen is ready, except on the
 * delete path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace goingOut
{
    public class MessageBoxManager : MonoBehaviour
    {
        // --- public ---
        public struct MessageData
        {
            /// <summary>
            /// A value type, so an element read from messageList is a copy; any change must be
            /// stored back by index, as the read view does.
            /// </summary>
            public string visitorID;          // 投稿者さんのＩＤ（相手のIDや、返信先で使用）
            public string nickName;
            public string faceIconName;
            public string mainText;

            public bool isAlreadyRead;        // 既読かどうか

            public System.DateTime timeOfSend;      // 送信時刻
        }//MessageData

        // --- property ---
        GetClass getClass;

        private bool isTouchActive_MainScreen
        {
            get { return getClass.eventManager.isTouchActive_MainScreen; }
            set { getClass.eventManager.isTouchActive_MainScreen = value; }
        }

        private bool isTouchActive_TextFrame
        {
            get { return getClass.eventManager.isTouchActive_TextFrame; }
            set { getClass.eventManager.isTouchActive_TextFrame = value; }
        }


        // --- public ---
        public List<MessageData> messageList;

        public GameObject listPack;
        public MessageScrollManager messageScrollManager;

        public GameObject readPack;
        public GameObject messageFrameOfRead;
        public GameObject itemBaseOfRead;

        // --- private ---
        private int showingMailIndex;   // 表示中のメールインデックス

        /// <summary>
        /// The view cloned for the read screen, kept so it can be destroyed when going back to the
        /// list.
        /// </summary>
        private GameObject makedItemBaseOfRead;

        /// <summary>
        /// True when at least one message is unread; stops at the first one found and is false for
        /// an empty list.
        /// </summary>
        public bool isGotNewMail
        {
            get
            {
                bool isGotNew = false;

                for (int i = 0; i < messageList.Count; i++)
                {
                    if (messageList[i].isAlreadyRead == false)
                    {
                        isGotNew = true;
                        break;
                    }
                }

                return isGotNew;

            }//get
        }//isGotNewMail



        // --- method ---
        // 一覧 ⇒ 既読
        private IEnumerator display_Read_FromList_IE()
        {
            // Resets the list's scroll position before hiding it, then pauses 0.2 seconds.
            messageScrollManager.resetInPanelPosition();

            listPack.SetActive(false);

            yield return new WaitForSeconds(0.2f);

            // Marks the message read the first time it is opened. The struct copy is changed and
            // stored back at the same index, then the list is saved to UserData and the list
            // colours are refreshed. Already-read messages skip all of this.
            var chooseMd = messageList[showingMailIndex];

            if (chooseMd.isAlreadyRead == false)
            {
                chooseMd.isAlreadyRead = true;

                messageList[showingMailIndex] = chooseMd;
                UserData.messageBox = messageList;

                messageScrollManager.upDateTheReadColor();
            }

            readPack.SetActive(true);


            // A fresh view is cloned from the hidden template for each reading and filled from the
            // message, with the time formatted as year/month/day hour:minute.
            var itemBase = MakeKit.cloneObject(itemBaseOfRead, messageFrameOfRead, false);
            itemBase.SetActive(true);
            var ibd = itemBase.GetComponent<ItemBaseData_Message>();
            ibd.faceIconImage.sprite = GetResourcesKit.sprite("FaceIcon", chooseMd.faceIconName);
            ibd.timeText.text = chooseMd.timeOfSend.ToString("yyyy/MM/dd HH:mm");
            ibd.nickNameText.text = chooseMd.nickName;
            ibd.idText.text = chooseMd.visitorID;
            ibd.mainText.text = chooseMd.mainText;

            makedItemBaseOfRead = itemBase;


            // The text panel is first reset to 354 by 84. One frame is awaited so the text's rect
            // carries its new height, then the panel is set to that height plus 8. Example: a text
            // rect 120 high gives a panel 128 high.
            var panelSize = new Vector2(354f, 84f);
            ibd.mainTextPanel.GetComponent<RectTransform>().sizeDelta = panelSize;

            yield return null;

            panelSize.y = ibd.mainTextRectT.sizeDelta.y + 8f;

            ibd.mainTextPanel.GetComponent<RectTransform>().sizeDelta = panelSize;


            // The lock is released only after the read view has been sized.
            isTouchActive_MainScreen = true;

        }//display_Read_FromList_IE

        // 既読 ⇒ 一覧
        public IEnumerator display_List_FromRead_IE( bool isDeleteMessage )
        {
            // Destroys the cloned view so a new one is made on the next reading.
            readPack.SetActive(false);

            Destroy(makedItemBaseOfRead);
            makedItemBaseOfRead = null;

            yield return new WaitForSeconds(0.2f);

            // Deleting removes the entry at showingMailIndex, rebuilds the list so item indexes
            // match the new positions, then saves the box.
            if( isDeleteMessage == true )
            {
                messageList.RemoveAt(showingMailIndex);

                messageScrollManager.remakeList();

                UserData.messageBox = messageList;
            }

            listPack.SetActive(true);

            // On the delete path this coroutine leaves the lock held.
            if( isDeleteMessage == false )
            {
                isTouchActive_MainScreen = true;
            }

        }//display_List_FromRead_IE


        // メール全削除
        public void deleteAllMail()
        {
            // Empties the list in place, rebuilds the scroll list and saves the empty box.
            messageList.Clear();

            messageScrollManager.remakeList();
            UserData.messageBox = messageList;
        }//deleteAllMail


        // メッセージ一覧
        // 戻る
        public void touchDown_BACK_FromList()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            messageScrollManager.resetInPanelPosition();
            listPack.SetActive(false);
            // Hides the list and lets firstMenuManager show the menu after 0.2 seconds.
            StartCoroutine(getClass.firstMenuManager.display_MenuWithDelay_IE(0.2f));

        }//touchDown_BACK_FromList

        // 本文確認
        public void touchDown_READ_FromList( ItemBaseData_Message ibd )
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Stores which message is open; the read-view actions all index messageList with it.
            showingMailIndex = ibd.index;
            StartCoroutine(display_Read_FromList_IE());
        }//touchDown_READ_FromList


        // 全削除
        public void touchDown_DeleteAll()
        {
            if (isTouchActive_MainScreen == false) { return; }
            
            // With no messages, plays an error sound and keeps the lock free instead of asking for
            // confirmation.
            if ( messageList.Count == 0 )
            {
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                return;
            }

            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askDeleteAllMailPack));
        }//touchDown_DeleteAll

        // 戻る
        public void touchDown_BACK_FromRead()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            StartCoroutine(display_List_FromRead_IE(false));
        }//touchdown_BACK_FromRead


        // お店の情報を確認しに行く
        public void touchDown_GoToTheStore()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            var chooseMd = messageList[showingMailIndex];
            // The sender's ID is stored on eventManager.memorizeTargetID before the confirmation
            // dialog opens.
            getClass.eventManager.memorizeTargetID = chooseMd.visitorID;

            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askGoToShopPack));
        }//touchDown_GoToTheStore

        // フレンド
        public void touchDown_ToFriend()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // The friend limit is 20 entries. A sender already in the dictionary gives the
            // already-friend dialog, even at the limit. A new sender at the limit gives the limit
            // dialog and is not added. Otherwise the sender is added under their nickname, saved
            // to UserData, and the become-friend dialog shows.
            var isOverLimit = false;
            var alreadyFriend = false;

            var dict = getClass.friendListManager.friendDict;
            if (dict.Count >= 20)
            {
                isOverLimit = true;
            }

            var md = messageList[showingMailIndex];
            if (dict.ContainsKey(md.visitorID) == true)
            {
                alreadyFriend = true;
            }
            else if (isOverLimit == false)
            {
                dict[md.visitorID] = md.nickName;
                UserData.friendDict = dict;

                // The friend scroll list is rebuilt only while its item template object is
                // inactive.
                if (getClass.friendListManager.friendScrollManager.itemBase.activeSelf == false)
                {
                    getClass.friendListManager.friendScrollManager.remakeList();
                }
            }


            if (isOverLimit == true && alreadyFriend == false)
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE( getClass.textFrameManager.friendListLimitPack ));
                return;
            }
            else if (alreadyFriend == true)
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE( getClass.textFrameManager.alreadyFriendPack ));
                return;
            }
            else
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE( getClass.textFrameManager.becomeFriendPack ));
            }

        }//touchDown_ToFriend

        // 削除
        public void touchDown_Delete()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askDeleteMailPack));
        }//touchDown_Delete

        // ブロック
        public void touchDown_ToBlockList()
        {
            if (isTouchActive_MainScreen == false) { return; }
            isTouchActive_MainScreen = false;


            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);

            // Same rules as the friend action, applied to the block dictionary with its own limit
            // of 20 and saved to UserData.blockUserDict.
            var isOverLimit = false;
            var alreadyBlock = false;

            var dict = getClass.blockListManager.blockDict;
            if (dict.Count >= 20)
            {
                isOverLimit = true;
            }

            var md = messageList[showingMailIndex];
            if (dict.ContainsKey(md.visitorID) == true)
            {
                alreadyBlock = true;
            }
            else if (isOverLimit == false)
            {
                dict[md.visitorID] = md.nickName;
                UserData.blockUserDict = dict;

                // As with friends, rebuilt only while the block list's item template is inactive.
                if (getClass.blockListManager.blockScrollManager.itemBase.activeSelf == false)
                {
                    getClass.blockListManager.blockScrollManager.remakeList();
                }
            }


            if (isOverLimit == true && alreadyBlock == false)
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.blockListLimitPack));
                return;
            }
            else if (alreadyBlock == true)
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.alreadyBlockPack));
                return;
            }
            else
            {
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.addedToBlockPack));
            }


        }//touchDown_ToBlockList




        private void Start()
        {
            getClass = GetClass.self;

            // The saved box becomes the working list; later changes are assigned back to
            // UserData.messageBox.
            messageList = UserData.messageBox;

            // Hides the template that the read view clones.
            itemBaseOfRead.SetActive(false);
        }// Start

    }//MessageBoxManager

}//namespace
