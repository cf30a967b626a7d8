/*
 * Shows up to four hearts that refill one at a time, 15 minutes after firstLostTimeOfHeart. Start
 * catches up on every period that passed while the screen was closed. Update then counts down each
 * frame, shows the remaining minutes and seconds, and adds a heart when the period ends. Each
 * refill moves the period start forward by exactly 15 minutes and writes both values back to
 * UserData. display_Frame and hide_Frame slide the frame by its own height.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace openUp
{
    public class HeartAreaManager : MonoBehaviour
    {
        GetClass getClass;

        public GameObject heartAreaFrame;

        public Text timeText;

        public Image heart_01;
        public Image heart_02;
        public Image heart_03;
        public Image heart_04;

        public Sprite heartSpriteOfRed;
        public Sprite heartSpriteOfGray;

        /// <summary>
        /// Set only when the count reaches 4; once it is true, Update stops counting and leaves the
        /// timer text as it was.
        /// </summary>
        public bool isHeartMax;

        /// <summary>
        /// Number of red hearts, from 0 to 4, kept in step with UserData.activeRedHeartNumber.
        /// </summary>
        public int activeHeartNumber;

        /// <summary>
        /// Start of the current 15-minute refill period; it moves ahead by exactly 15 minutes per
        /// refill, so leftover seconds carry over.
        /// </summary>
        DateTime firstLostTimeOfHeart;

        /// <summary>
        /// Frame height, read in Start; it is the distance each slide covers.
        /// </summary>
        int sizeH_OfFrame;

        bool isTouchActive_MainScreen
        {
            get
            {
                return getClass.eventManager.isTouchActive_MainScreen;
            }
            set
            {
                getClass.eventManager.isTouchActive_MainScreen = value;
            }
        }

        bool isTouchActive_TextFrame
        {
            get
            {
                return getClass.eventManager.isTouchActive_TextFrame;
            }
            set
            {
                getClass.eventManager.isTouchActive_TextFrame = value;
            }
        }

        /// <summary>
        /// The target is measured from the current position, so display and hide must alternate. A
        /// call made during a running slide starts from the position partway through it.
        /// </summary>
        public void display_Frame()
        {
            int posY = (int)heartAreaFrame.GetComponent<RectTransform>().localPosition.y - sizeH_OfFrame;

            iTween.MoveTo(
                heartAreaFrame,
                iTweenSupporter.timeHashY(posY, true, 0.3f, 0f, iTween.EaseType.easeOutQuad));
        }

        public void hide_Frame()
        {
            int posY = (int)heartAreaFrame.GetComponent<RectTransform>().localPosition.y + sizeH_OfFrame;

            iTween.MoveTo(
                heartAreaFrame,
                iTweenSupporter.timeHashY(posY, true, 0.2f, 0f, iTween.EaseType.linear));
        }

        /// <summary>
        /// Worked example: 2 gives red hearts 1 and 2 and gray hearts 3 and 4.
        /// </summary>
        public void upDateHeartIcon()
        {
            if (activeHeartNumber >= 1)
            {
                heart_01.sprite = heartSpriteOfRed;
            }
            else
            {
                heart_01.sprite = heartSpriteOfGray;
            }

            if (activeHeartNumber >= 2)
            {
                heart_02.sprite = heartSpriteOfRed;
            }
            else
            {
                heart_02.sprite = heartSpriteOfGray;
            }

            if (activeHeartNumber >= 3)
            {
                heart_03.sprite = heartSpriteOfRed;
            }
            else
            {
                heart_03.sprite = heartSpriteOfGray;
            }

            if (activeHeartNumber >= 4)
            {
                heart_04.sprite = heartSpriteOfRed;
            }
            else
            {
                heart_04.sprite = heartSpriteOfGray;
            }
        }

        void Start()
        {
            sizeH_OfFrame = (int)heartAreaFrame.GetComponent<RectTransform>().sizeDelta.y;

            activeHeartNumber = UserData.activeRedHeartNumber;
            firstLostTimeOfHeart = UserData.firstLostTimeOfRedHeart;

            if (activeHeartNumber == 4)
            {
                isHeartMax = true;
            }
            else
            {
                bool isExit = false;

                TimeSpan resetTimeSpan = new TimeSpan(0, 15, 0);

                // Catch-up example: with 1 heart and a period start 32 minutes ago, the first pass
                // refills at +15 and the second at +30, giving 3 hearts and a new start at +30;
                // the third pass finds 13 minutes left and exits.
                while (!isExit)
                {
                    DateTime resetTime = firstLostTimeOfHeart + resetTimeSpan;
                    TimeSpan t = resetTime - DateTime.Now;
                    int s = (int)t.TotalSeconds;
                    if (s <= 0)
                    {
                        activeHeartNumber ++;

                        UserData.activeRedHeartNumber ++;

                        if (activeHeartNumber == 4)
                        {
                            isHeartMax = true;
                            isExit = true;
                        }
                        else
                        {
                            // Continues from the exact refill moment rather than now, so time
                            // already elapsed toward the next heart is kept.
                            firstLostTimeOfHeart = resetTime;
                            UserData.firstLostTimeOfRedHeart = resetTime;
                        }
                    }
                    else
                    {
                        isExit = true;
                    }
                }
            }

            upDateHeartIcon();
        }

        /// <summary>
        /// Runs every frame until the hearts are full; at most one heart is added per frame.
        /// </summary>
        void Update()
        {
            if (!isHeartMax)
            {
                TimeSpan resetTimeSpan = new TimeSpan(0, 15, 0);
                DateTime resetTime = firstLostTimeOfHeart + resetTimeSpan;
                TimeSpan t = resetTime - DateTime.Now;
                int s = (int)t.TotalSeconds;

                string stringOfTime = string.Empty;

                if (s <= 0)
                {
                    // At or past the deadline the text shows a zero timer instead of a negative
                    // span.
                    stringOfTime = new TimeSpan(0, 0, 0).ToString();
                    activeHeartNumber ++;

                    UserData.activeRedHeartNumber ++;

                    if (activeHeartNumber == 4)
                    {
                        isHeartMax = true;
                    }
                    else
                    {
                        firstLostTimeOfHeart = resetTime;
                        UserData.firstLostTimeOfRedHeart = resetTime;
                    }

                    upDateHeartIcon();
                }
                else
                {
                    stringOfTime = t.ToString();
                }

                // TimeSpan text has the form "hh:mm:ss" plus any fraction; characters 3 to 7 are
                // the minutes and seconds, for example "00:14:59.48" becomes "14:59" and
                // "00:00:00" becomes "00:00".
                timeText.text = stringOfTime.Substring(3, 5);
            }
        }
    }
}
