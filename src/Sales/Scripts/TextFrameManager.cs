/*
 * Drives a modal text frame over a dimmed backing panel and shows content packs such as the
 * how-to-play pages, the ad-bonus prompt and the bingo panels. Touch is gated by
 * isTouchActive_TextFrame, stored in EventManager. Each touch handler runs only when that flag is
 * true and clears it at once, so repeated taps during a transition are ignored until the next pack
 * is shown. When EventManager.isStopGameTime is true, page changes swap packs instantly; otherwise
 * they go through short timed coroutines. Closing returns touch to the main screen, reopens the
 * stop menu, or leaves for the main menu through EventManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;//this using is need to use Linq.
using System.Text;//need to use StringBuilder
using buildStore;
using static buildStore.CharaKit;
using static buildStore.HallKit;
using UnityEngine.UI;
namespace sales
{
public class TextFrameManager : MonoBehaviour
{
    GetClass getClass;
    public GameObject textFrame_L;
    public GameObject blackBackPanelForTF;
    // game setting data
    bool isTouchActive_MainScreen
    {
        set
        {
            getClass.eventManager.isTouchActive_MainScreen = value;
        }
        get
        {
            return getClass.eventManager.isTouchActive_MainScreen;
        }
    }
    /// <summary>
    /// Backed by EventManager, so this component and others share the same gate.
    /// </summary>
    bool isTouchActive_TextFrame
    {
        set
        {
            getClass.eventManager.isTouchActive_TextFrame = value;
        }
        get
        {
            return getClass.eventManager.isTouchActive_TextFrame;
        }
    }
    //ask watch ads bonus
    public GameObject askDisplayAdsBonusPack;
    //HTP : how to play
    public GameObject htp_Page01Pack;
    public GameObject htp_Page02Pack;
    public GameObject htp_Page03Pack;
    public GameObject htp_Page04Pack;
    public GameObject htp_Page05Pack;
    public GameObject htp_Page06Pack;
    public GameObject getBingoPack;
    public Text bingo_getTicketsText;
    public GameObject whatIsBingoPack;
    void Start()
    {
        getClass = GetClass.self;
    }
    /// <summary>
    /// Pops the large frame in: it is made active at alpha 0 and 90% scale, then scaled to full
    /// size and faded in, with 0.3 passed to both tweens.
    /// </summary>
    public void display_FrameOnly()
    {
        textFrame_L.SetActive(true);
        ChangeObjectKit.alpha(textFrame_L, 0f);
        textFrame_L.GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 1f);
        iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(1f, 1f, true, 0.3f, 0f, iTween.EaseType.easeOutQuad));
        FadeKit.AlphaTo(textFrame_L, 1f, 0.3f, 0f, false);
    }
    /// <summary>
    /// Shrinks the frame toward 80% and fades it out, then waits 0.25 s, a little longer than the
    /// 0.2 given to the tweens, before deactivating it.
    /// </summary>
    public IEnumerator hide_FrameOnly_IE()
    {
        iTween.ScaleTo(textFrame_L, iTweenSupporter.timeHashXY(0.8f, 0.8f, true, 0.2f, 0f, iTween.EaseType.linear));
        FadeKit.AlphaTo(textFrame_L, 0f, 0.2f, 0f, false);
        yield return new WaitForSeconds(0.25f);
        textFrame_L.SetActive(false);
    }
    /// <summary>
    /// Fades the dimming panel from 0 to 125/255, about 0.49 alpha, so the scene stays partly
    /// visible.
    /// </summary>
    public void display_BlackBackPanelOnly()
    {
        blackBackPanelForTF.SetActive(true);
        ChangeObjectKit.alpha(blackBackPanelForTF, 0f);
        FadeKit.AlphaTo(blackBackPanelForTF, 125f/255f, 0.3f, 0f, false);
    }
    /// <summary>
    /// Uses the same 0.25 s wait as hide_FrameOnly_IE before deactivating.
    /// </summary>
    public IEnumerator hide_BlackBackPanelOnly_IE()
    {
        FadeKit.AlphaTo(blackBackPanelForTF, 0f, 0.2f, 0f, false);
        yield return new WaitForSeconds(0.25f);
        blackBackPanelForTF.SetActive(false);
    }
    public void display_AnyPackWithFrame(GameObject pack)
    {
        StartCoroutine(display_AnyPackWithFrame_IE(pack));
    }
    /// <summary>
    /// Starts the frame and panel animations together and waits their 0.3. Only then does it show
    /// the pack and enable text-frame touch, so taps during the pop-in do nothing.
    /// </summary>
    IEnumerator display_AnyPackWithFrame_IE(GameObject pack)
    {
        display_FrameOnly();
        display_BlackBackPanelOnly();
        yield return new WaitForSeconds(0.3f);
        pack.SetActive(true);
        isTouchActive_TextFrame = true;
    }
    public void hide_AnyPackWithFrame(GameObject pack)
    {
        StartCoroutine(hide_AnyPackWithFrame_IE(pack));
    }
    /// <summary>
    /// Both hide coroutines run concurrently and the pack disappears at once; after 0.3 s touch
    /// goes back to the main screen, not to the text frame.
    /// </summary>
    IEnumerator hide_AnyPackWithFrame_IE(GameObject pack)
    {
        StartCoroutine(hide_FrameOnly_IE());
        StartCoroutine(hide_BlackBackPanelOnly_IE());
        pack.SetActive(false);
        yield return new WaitForSeconds(0.3f);
        isTouchActive_MainScreen = true;
    }
    public void change_DisplayPack(GameObject hidePack, GameObject displayPack)
    {
        StartCoroutine(change_DisplayPack_IE(hidePack,displayPack));
    }
    /// <summary>
    /// Page flip while game time runs: the old pack vanishes, and 0.2 s later the new one appears
    /// and text-frame touch is enabled again.
    /// </summary>
    IEnumerator change_DisplayPack_IE(GameObject hidePack, GameObject displayPack)
    {
        hidePack.SetActive(false);
        yield return new WaitForSeconds(0.2f);
        displayPack.SetActive(true);
        isTouchActive_TextFrame = true;
    }
    // ask watch ads bonus
    public void touchDown_AskDisplayAdsBonus_NO()
    {
        // Declining the ad bonus leaves for the main menu.
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());
        }
    }
    public void touchDown_AskDisplayAdsBonus_YES()
    {
        // Accepting hides the prompt and starts the ad-bonus display in parallel; neither
        // coroutine waits for the other.
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            StartCoroutine(hide_AnyPackWithFrame_IE(askDisplayAdsBonusPack));
            StartCoroutine(getClass.adsBonusManager.display_AdsBonus_IE());
        }
    }

    // get bingo
    public void touchDown_GetBingo_CLOSE()
    {
        // Closing the bingo result also goes to the main menu.
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            StartCoroutine(getClass.eventManager.changeSceneToMainMenu_IE());
        }
    }
    // what is bingo
    public void touchDown_WhatIsBingo_CLOSE()
    {
        // Unlike the bingo result, this closes back to the game through hide_AnyPackWithFrame,
        // which later restores main-screen touch.
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            hide_AnyPackWithFrame(whatIsBingoPack);
        }
    }
    //Page01
    public void touchDown_HTP_Page01_NEXT()
    {
        // Every page handler follows one pattern: check the gate, clear it, then play the click
        // sound. With game time stopped it swaps packs at once and restores touch itself;
        // otherwise change_DisplayPack_IE does the swap and restores touch.
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page01Pack.SetActive(false);
                htp_Page02Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page01Pack, htp_Page02Pack));
            }
        }
    }
    //Page02
    public void touchDown_HTP_Page02_BACK()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page02Pack.SetActive(false);
                htp_Page01Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page02Pack, htp_Page01Pack));
            }
        }
    }
    public void touchDown_HTP_Page02_NEXT()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page02Pack.SetActive(false);
                htp_Page03Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page02Pack, htp_Page03Pack));
            }
        }
    }
    //Page03
    public void touchDown_HTP_Page03_BACK()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page03Pack.SetActive(false);
                htp_Page02Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page03Pack, htp_Page02Pack));
            }
        }
    }
    public void touchDown_HTP_Page03_NEXT()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page03Pack.SetActive(false);
                htp_Page04Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page03Pack, htp_Page04Pack));
            }
        }
    }
    //Page04
    public void touchDown_HTP_Page04_BACK()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page04Pack.SetActive(false);
                htp_Page03Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page04Pack, htp_Page03Pack));
            }
        }
    }
    public void touchDown_HTP_Page04_NEXT()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page04Pack.SetActive(false);
                htp_Page05Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page04Pack, htp_Page05Pack));
            }
        }
    }
    //Page05
    public void touchDown_HTP_Page05_BACK()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page05Pack.SetActive(false);
                htp_Page04Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page05Pack, htp_Page04Pack));
            }
        }
    }
    public void touchDown_HTP_Page05_NEXT()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page05Pack.SetActive(false);
                htp_Page06Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page05Pack, htp_Page06Pack));
            }
        }
    }
    //Page06
    public void touchDown_HTP_Page06_BACK()
    {
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                isTouchActive_TextFrame = true;
                htp_Page06Pack.SetActive(false);
                htp_Page05Pack.SetActive(true);
            }
            else
            {
                StartCoroutine(change_DisplayPack_IE(htp_Page06Pack, htp_Page05Pack));
            }
        }
    }
    public void touchDown_HTP_Page06_OK()
    {
        // With game time stopped, the page, panel and frame are hidden at once and the stop menu
        // opens again, with text-frame touch left off. Otherwise the frame hides with its
        // animation and the state returns to Playing, with main-screen touch restored 0.3 s later
        // by hide_AnyPackWithFrame_IE.
        if (isTouchActive_TextFrame)
        {
            isTouchActive_TextFrame = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            if (getClass.eventManager.isStopGameTime)
            {
                htp_Page06Pack.SetActive(false);
                blackBackPanelForTF.SetActive(false);
                textFrame_L.SetActive(false);
                getClass.getHierarchy.stopMenuPack.SetActive(true);
            }
            else
            {
                StartCoroutine(hide_AnyPackWithFrame_IE(htp_Page06Pack));
                getClass.eventManager.nowGameState = EventManager.GameState.Playing;
            }
        }
    }
}//TextFrameManager
}//namespce
