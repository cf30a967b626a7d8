/*
 * Runs the store editor's menus: a main menu, a help panel, a sliding sub menu and six sliding
 * lower lists (hall, wall, floor, rail, deco, chara). Unity calls the public touchDown_* handlers,
 * and each one checks that main-screen touch is enabled and that nothing is being touched or
 * animating before it acts; otherwise it plays the reject sound. Animations run as coroutines that
 * tween a panel with iTween, then wait a little longer than the tween before clearing the
 * isMoving* flags the handlers check. playMode is shared state that tells a finishing hide
 * coroutine whether to deactivate its list, keep it busy for a following display, or show it
 * again.
 */
using UnityEngine;
using System.Collections;

namespace buildStore{
public class MenuManager : MonoBehaviour{

    /// <summary>
    /// Set in Start from GetClass.self. Every handler and coroutine reaches audio, hierarchy
    /// objects, kits and the event manager through it, so none of them work before Start has run.
    /// </summary>
    GetClass getClass;

    /// <summary>
    /// Read at the end of each hide_*List_IE. Normal deactivates the list and clears
    /// isMovingLowerMenu. HideAfterDisplay deactivates it but leaves the busy flag set for the
    /// display that follows. DraggingItem keeps the list active and may show it again.
    /// </summary>
    public enum Mode{
        Normal,
        HideAfterDisplay,
        DraggingItem,
    }
    public Mode playMode{get;set;}

    /// <summary>
    /// Stored on the event manager, so turning it off here also applies there. Back and the three
    /// help-page buttons turn it off; nothing in this class turns it back on.
    /// </summary>
    private bool isTouchActive_MainScreen{
        get { return getClass.eventManager.isTouchActive_MainScreen; }
        set { getClass.eventManager.isTouchActive_MainScreen = value; }
    }
    /// <summary>
    /// Any value other than None means a touch is in progress, and every handler then refuses with
    /// the reject sound.
    /// </summary>
    private EventManager.TouchType touchingType{
        get { return getClass.eventManager.touchingType; }
    }

    [HideInInspector] public bool isDisplayedSubMenu = false;
    /// <summary>
    /// True while the sub menu slides in either direction. Handlers reject touches while it is set,
    /// so a second slide cannot start from a position that is still moving.
    /// </summary>
    [HideInInspector] public bool isMovingSubMenu = false;

    /// <summary>
    /// True while a lower list is sliding, and kept true from a HideAfterDisplay hide until the
    /// next list has finished appearing.
    /// </summary>
    [HideInInspector] public bool isMovingLowerMenu = false;
    [HideInInspector] public bool isDisplayedWallList = false;
    [HideInInspector] public bool isDisplayedFloorList = false;
    [HideInInspector] public bool isDisplayedHallList = false;
    [HideInInspector] public bool isDisplayedRailList = false;
    [HideInInspector] public bool isDisplayedDecoList = false;
    [HideInInspector] public bool isDisplayedCharaList = false;

    /// <summary>
    /// True when any of the six list flags is set. Handlers use it to decide whether a list must be
    /// hidden first.
    /// </summary>
    public bool isDisplayedSomethingLowerMenu{
        get{
            bool isSomthing = false;
            if(isDisplayedHallList || isDisplayedWallList || isDisplayedFloorList || isDisplayedRailList || isDisplayedDecoList || isDisplayedCharaList){
                isSomthing = true;
            }
            return isSomthing;
        }
    }

    /// <summary>
    /// Help panel, shown by the Help button and turned on and off directly with SetActive, without
    /// animation.
    /// </summary>
    public GameObject helpMenuPack;

//MainMenu-----------------------------------
    public void touchDown_MM_Help(){
        // Opens help after closing the sub menu, any lower list and every change-angle mode, so
        // that help is the only open panel.
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                if(isDisplayedSubMenu){
                    StartCoroutine(hide_SubMenu_IE());
                }
                if(isDisplayedSomethingLowerMenu){
                    // Normal is set first so that the hide coroutines deactivate their list and
                    // clear isMovingLowerMenu themselves.
                    playMode = MenuManager.Mode.Normal;
                    hide_AllLowerMenu();
                }
                stop_AllChangeAngleMode();
                helpMenuPack.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Toggles the sub menu, choosing between the pop-up and pop-down sounds from
    /// isDisplayedSubMenu.
    /// </summary>
    public void touchDown_MM_Edit(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else if(isDisplayedSubMenu == false){
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                StartCoroutine(display_SubMenu_IE());
            }else{
                Audio2dPlayerKit.playSE(getClass.audioList.popDownSE01);
                StartCoroutine(hide_SubMenu_IE());
            }
        }
    }

    public void touchDown_MM_Back(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                // Main-screen touch is turned off for both outcomes so that no further menu input
                // arrives during the scene change or the save prompt.
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                // With no renewed store data the scene changes at once. Otherwise every menu and
                // change-angle mode is closed, and the askSavePack frame is shown.
                if(getClass.eventManager.isRenewStoreData == false){
                    StartCoroutine(getClass.eventManager.changeSceneToNORVANIX_IE());
                }else{
                    if(isDisplayedSubMenu){
                        StartCoroutine(hide_SubMenu_IE());
                    }
                    if(isDisplayedSomethingLowerMenu){
                        playMode = MenuManager.Mode.Normal;
                        hide_AllLowerMenu();
                    }
                    stop_AllChangeAngleMode();
                    StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.askSavePack));
                }
            }
        }
    }

//HelpMenu-----------------------------------
    public void touchDown_HM_HowToPlay01(){
        // Each help entry turns off main-screen touch, hides the help panel and opens one
        // text-frame pack. Close only hides the panel and leaves touch on.
        if(isTouchActive_MainScreen){
            isTouchActive_MainScreen = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            helpMenuPack.SetActive(false);
            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.htp_PageA01Pack));
        }
    }
        public void touchDown_HM_HowToPlay02(){
            if(isTouchActive_MainScreen){
                isTouchActive_MainScreen = false;
                Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
                helpMenuPack.SetActive(false);
                StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.htp_PageB01Pack));
            }
        }
    public void touchDown_HM_RulesList(){
        if(isTouchActive_MainScreen){
            isTouchActive_MainScreen = false;
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            helpMenuPack.SetActive(false);
            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.rulePack));
        }
    }
    public void touchDown_HM_Close(){
        if(isTouchActive_MainScreen){
            Audio2dPlayerKit.playSE(getClass.audioList.pikonSE01);
            helpMenuPack.SetActive(false);
        }
    }

//SubMenu---------------------------
    private float subMenuSize_w;

    /// <summary>
    /// Slides the sub menu frame left by its own width, from wherever it currently is, and
    /// activates its pack first so that the motion is visible.
    /// </summary>
    private IEnumerator display_SubMenu_IE(){
        isDisplayedSubMenu = true;
        isMovingSubMenu = true;

        getClass.getHierarchy.subMenuPack.SetActive(true);
        GameObject  subMenuFrame     = getClass.getHierarchy.subMenuFrame;
        RectTransform frameRectTrans = subMenuFrame.GetComponent<RectTransform>();
        float firstPos_x = frameRectTrans.localPosition.x;
        // Worked example: with x = 400 and subMenuSize_w = 200, the frame moves to 200;
        // hide_SubMenu_IE adds 200 back to reach 400. Both moves are relative, so they must
        // alternate.
        float newPos_x   = firstPos_x - subMenuSize_w;
        iTween.MoveTo(subMenuFrame, iTweenSupporter.timeHashX(newPos_x, true, 0.4f, 0.0f, iTween.EaseType.easeOutCubic));

        // The wait is slightly longer than the 0.4 passed to the tween, so isMovingSubMenu clears
        // only after the motion ends.
        yield return new WaitForSeconds(0.45f);
        isMovingSubMenu = false;
    }

    /// <summary>
    /// Mirror of display_SubMenu_IE. It slides right by the frame width and deactivates the pack
    /// only after the wait, so the frame is visible for the whole slide.
    /// </summary>
    private IEnumerator hide_SubMenu_IE(){
        isDisplayedSubMenu = false;
        isMovingSubMenu = true;

        GameObject  subMenuFrame     = getClass.getHierarchy.subMenuFrame;
        RectTransform frameRectTrans = subMenuFrame.GetComponent<RectTransform>();
        float firstPos_x = frameRectTrans.localPosition.x;
        float newPos_x   = firstPos_x + subMenuSize_w;
        iTween.MoveTo(subMenuFrame, iTweenSupporter.timeHashX(newPos_x, true, 0.3f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.35f);
        isMovingSubMenu = false;

        getClass.getHierarchy.subMenuPack.SetActive(false);
    }

    /// <summary>
    /// The six sub menu buttons share one pattern: close the sub menu and, unless their list is
    /// already showing, hide any other list, stop change-angle modes, then show their own list.
    /// They also reject touches while a lower list is still moving.
    /// </summary>
    public void touchDown_SM_Hall(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                StartCoroutine(hide_SubMenu_IE());
                // On the first visit, the B help page opens alongside the list. The flag is
                // cleared inside, so this happens once.
                displayHowToPlayWhenFirst();
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                // If the list is already showing, only the sub menu closes.
                if(isDisplayedHallList == false){
                    float delayTime = 0.0f;
                    if(isDisplayedSomethingLowerMenu){
                        // HideAfterDisplay makes the outgoing list's hide leave isMovingLowerMenu
                        // set. The 0.2 s delay starts the new list shortly after the old one
                        // begins sliding away. The display coroutine later clears the flag and
                        // restores Normal.
                        playMode = MenuManager.Mode.HideAfterDisplay;
                        hide_AllLowerMenu();
                        delayTime = 0.2f;
                    }
                    // This sets the stop flags on the rail, deco and chara kits before the Rail,
                    // Deco and Chara handlers start that kit's checkingTouchOf3D_IE.
                    stop_AllChangeAngleMode();
                    StartCoroutine(delayDisplay_HallList_IE(delayTime));
                }
            }
        }
    }

    public void touchDown_SM_Wall(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                StartCoroutine(hide_SubMenu_IE());
                displayHowToPlayWhenFirst();
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                if(isDisplayedWallList == false){
                    float delayTime = 0.0f;
                    if(isDisplayedSomethingLowerMenu){
                        playMode = MenuManager.Mode.HideAfterDisplay;
                        hide_AllLowerMenu();
                        delayTime = 0.2f;
                    }
                    stop_AllChangeAngleMode();
                    StartCoroutine(delayDisplay_WallList_IE(delayTime));
                }
            }
        }
    }

    public void touchDown_SM_Floor(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                StartCoroutine(hide_SubMenu_IE());
                displayHowToPlayWhenFirst();
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                if(isDisplayedFloorList == false){
                    float delayTime = 0.0f;
                    if(isDisplayedSomethingLowerMenu){
                        playMode = MenuManager.Mode.HideAfterDisplay;
                        hide_AllLowerMenu();
                        delayTime = 0.2f;
                    }
                    stop_AllChangeAngleMode();
                    StartCoroutine(delayDisplay_FloorList_IE(delayTime));
                }
            }
        }
    }

    public void touchDown_SM_Rail(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                StartCoroutine(hide_SubMenu_IE());
                displayHowToPlayWhenFirst();
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                if(isDisplayedRailList == false){
                    float delayTime = 0.0f;
                    if(isDisplayedSomethingLowerMenu){
                        playMode = MenuManager.Mode.HideAfterDisplay;
                        hide_AllLowerMenu();
                        delayTime = 0.2f;
                    }
                    stop_AllChangeAngleMode();
                    StartCoroutine(delayDisplay_RailList_IE(delayTime));
                    StartCoroutine(getClass.railKit.checkingTouchOf3D_IE());
                }
            }
        }
    }

    public void touchDown_SM_Deco(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                StartCoroutine(hide_SubMenu_IE());
                displayHowToPlayWhenFirst();
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                if(isDisplayedDecoList == false){
                    float delayTime = 0.0f;
                    if(isDisplayedSomethingLowerMenu){
                        playMode = MenuManager.Mode.HideAfterDisplay;
                        hide_AllLowerMenu();
                        delayTime = 0.2f;
                    }
                    stop_AllChangeAngleMode();
                    StartCoroutine(delayDisplay_DecoList_IE(delayTime));
                    StartCoroutine(getClass.decoKit.checkingTouchOf3D_IE());
                }
            }
        }
    }

    public void touchDown_SM_Chara(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingSubMenu || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                StartCoroutine(hide_SubMenu_IE());
                displayHowToPlayWhenFirst();
                Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
                if(isDisplayedCharaList == false){
                    float delayTime = 0.0f;
                    if(isDisplayedSomethingLowerMenu){
                        playMode = MenuManager.Mode.HideAfterDisplay;
                        hide_AllLowerMenu();
                        delayTime = 0.2f;
                    }
                    stop_AllChangeAngleMode();
                    StartCoroutine(delayDisplay_CharaList_IE(delayTime));
                    StartCoroutine(getClass.charaKit.checkingTouchOf3D_IE());
                }
            }
        }
    }

    /// <summary>
    /// Waits delayTime when it is nonzero, then activates and slides the hall list up. Timeline
    /// with delay 0.2: the busy flag is set at 0.2 s and cleared at 0.55 s, after the old list's
    /// 0.25 s hide has already finished.
    /// </summary>
    public IEnumerator delayDisplay_HallList_IE(float delayTime){
        if(delayTime != 0.0f){
            yield return new WaitForSeconds(delayTime);
        }

        isMovingLowerMenu = true;
        isDisplayedHallList = true;
        getClass.getHierarchy.hallListPack.SetActive(true);
        // Target y is -102 shown and -275 hidden for every list except wall, which uses -95 and
        // -282.
        iTween.MoveTo(getClass.getHierarchy.hallListPanel, iTweenSupporter.timeHashY(-102.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(0.35f);
        isMovingLowerMenu = false;

        // Restoring Normal here ends a HideAfterDisplay or DraggingItem cycle, so later hides
        // deactivate the list again.
        playMode = MenuManager.Mode.Normal;
    }

    /// <summary>
    /// Slides the list down and, after the wait, acts on playMode. In DraggingItem mode the pack is
    /// never deactivated: it is either shown again or left active with the busy flag cleared.
    /// </summary>
    public IEnumerator hide_HallList_IE(){
        isMovingLowerMenu = true;
        isDisplayedHallList = false;
        iTween.MoveTo(getClass.getHierarchy.hallListPanel, iTweenSupporter.timeHashY(-275.0f, true, 0.2f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        // In DraggingItem mode, a null touchedItemBase on the kit sends the list straight back up
        // with no delay.
        if(playMode == MenuManager.Mode.DraggingItem){
            //Check if dropped
            if(getClass.hallKit.touchedItemBase == null){//Dropped
                StartCoroutine(delayDisplay_HallList_IE(0.0f));
            }else{//Isn't dropped
                isMovingLowerMenu = false;
            }
        }else{
            // Outside DraggingItem mode the list is deactivated. The busy flag is cleared only in
            // Normal mode, so a HideAfterDisplay switch stays blocked until the next list is up.
            getClass.getHierarchy.hallListPack.SetActive(false);
            if(playMode == MenuManager.Mode.Normal){
                isMovingLowerMenu = false;
            }
        }
    }

    public IEnumerator delayDisplay_WallList_IE(float delayTime){
        if(delayTime != 0.0f){
            yield return new WaitForSeconds(delayTime);
        }

        isMovingLowerMenu = true;
        isDisplayedWallList = true;
        getClass.getHierarchy.wallListPack.SetActive(true);
        iTween.MoveTo(getClass.getHierarchy.wallListPanel, iTweenSupporter.timeHashY(-95.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(0.35f);
        isMovingLowerMenu = false;

        playMode = MenuManager.Mode.Normal;
    }

    public IEnumerator hide_WallList_IE(){
        isMovingLowerMenu = true;
        isDisplayedWallList = false;
        iTween.MoveTo(getClass.getHierarchy.wallListPanel, iTweenSupporter.timeHashY(-282, true, 0.2f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        if(playMode == MenuManager.Mode.DraggingItem){
            //Check if dropped
            if(getClass.wallKit.touchedItemBase == null){//Dropped
                StartCoroutine(delayDisplay_WallList_IE(0.0f));
            }else{//Isn't dropped
                isMovingLowerMenu = false;
            }
        }else{
            getClass.getHierarchy.wallListPack.SetActive(false);
            if(playMode == MenuManager.Mode.Normal){
                isMovingLowerMenu = false;
            }
        }
    }

    public IEnumerator delayDisplay_FloorList_IE(float delayTime){
        if(delayTime != 0.0f){
            yield return new WaitForSeconds(delayTime);
        }

        isMovingLowerMenu = true;
        isDisplayedFloorList = true;
        getClass.getHierarchy.floorListPack.SetActive(true);
        iTween.MoveTo(getClass.getHierarchy.floorListPanel, iTweenSupporter.timeHashY(-102.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(0.35f);
        isMovingLowerMenu = false;

        playMode = MenuManager.Mode.Normal;
    }

    public IEnumerator hide_FloorList_IE(){
        isMovingLowerMenu = true;
        isDisplayedFloorList = false;
        iTween.MoveTo(getClass.getHierarchy.floorListPanel, iTweenSupporter.timeHashY(-275.0f, true, 0.2f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        if(playMode == MenuManager.Mode.DraggingItem){
            //Check if dropped
            if(getClass.floorKit.touchedItemBase == null){//Dropped
                StartCoroutine(delayDisplay_FloorList_IE(0.0f));
            }else{//Isn't dropped
                isMovingLowerMenu = false;
            }
        }else{
            getClass.getHierarchy.floorListPack.SetActive(false);
            if(playMode == MenuManager.Mode.Normal){
                isMovingLowerMenu = false;
            }
        }
    }

    public IEnumerator delayDisplay_RailList_IE(float delayTime){
        if(delayTime != 0.0f){
            yield return new WaitForSeconds(delayTime);
        }

        isMovingLowerMenu = true;
        isDisplayedRailList = true;
        getClass.getHierarchy.railListPack.SetActive(true);
        iTween.MoveTo(getClass.getHierarchy.railListPanel, iTweenSupporter.timeHashY(-102.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(0.35f);
        isMovingLowerMenu = false;

        playMode = MenuManager.Mode.Normal;
    }

    public IEnumerator hide_RailList_IE(){
        isMovingLowerMenu = true;
        isDisplayedRailList = false;
        iTween.MoveTo(getClass.getHierarchy.railListPanel, iTweenSupporter.timeHashY(-275, true, 0.2f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        // The rail, deco and chara versions also require the kit's change-angle mode to be off
        // before showing the list again. Otherwise they only clear the busy flag.
        if(playMode == MenuManager.Mode.DraggingItem){
            //Check if dropped
            if(getClass.railKit.touchedItemBase == null && getClass.railKit.isChangeAngleMode == false){
//              Dropped
                StartCoroutine(delayDisplay_RailList_IE(0.0f));
            }else{//Isn't dropped
                isMovingLowerMenu = false;
            }
        }else{
            getClass.getHierarchy.railListPack.SetActive(false);
            if(playMode == MenuManager.Mode.Normal){
                isMovingLowerMenu = false;
            }
        }
    }

    public IEnumerator delayDisplay_DecoList_IE(float delayTime){
        if(delayTime != 0.0f){
            yield return new WaitForSeconds(delayTime);
        }

        isMovingLowerMenu = true;
        isDisplayedDecoList = true;
        getClass.getHierarchy.decoListPack.SetActive(true);
        iTween.MoveTo(getClass.getHierarchy.decoListPanel, iTweenSupporter.timeHashY(-102.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(0.35f);
        isMovingLowerMenu = false;

        playMode = MenuManager.Mode.Normal;
    }

    public IEnumerator hide_DecoList_IE(){
        isMovingLowerMenu = true;
        isDisplayedDecoList = false;
        iTween.MoveTo(getClass.getHierarchy.decoListPanel, iTweenSupporter.timeHashY(-275.0f, true, 0.2f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        if(playMode == MenuManager.Mode.DraggingItem){
            //Check if dropped
            if(getClass.decoKit.touchedItemBase == null && getClass.decoKit.isChangeAngleMode == false){
                //Dropped
                StartCoroutine(delayDisplay_DecoList_IE(0.0f));
            }else{//Isn't dropped
                isMovingLowerMenu = false;
            }
        }else{
            getClass.getHierarchy.decoListPack.SetActive(false);
            if(playMode == MenuManager.Mode.Normal){
                isMovingLowerMenu = false;
            }
        }
    }

    public IEnumerator delayDisplay_CharaList_IE(float delayTime){
        if(delayTime != 0.0f){
            yield return new WaitForSeconds(delayTime);
        }

        isMovingLowerMenu = true;
        isDisplayedCharaList = true;
        getClass.getHierarchy.charaListPack.SetActive(true);
        iTween.MoveTo(getClass.getHierarchy.charaListPanel, iTweenSupporter.timeHashY(-102.0f, true, 0.3f, 0.0f, iTween.EaseType.easeOutCubic));

        yield return new WaitForSeconds(0.35f);
        isMovingLowerMenu = false;

        playMode = MenuManager.Mode.Normal;
    }

    public IEnumerator hide_CharaList_IE(){
        isMovingLowerMenu = true;
        isDisplayedCharaList = false;
        iTween.MoveTo(getClass.getHierarchy.charaListPanel, iTweenSupporter.timeHashY(-275.0f, true, 0.2f, 0.0f, iTween.EaseType.easeOutQuad));

        yield return new WaitForSeconds(0.25f);

        if(playMode == MenuManager.Mode.DraggingItem){
            //Check if dropped
            if(getClass.charaKit.touchedItemBase == null && getClass.charaKit.isChangeAngleMode == false){
                //Dropped
                StartCoroutine(delayDisplay_CharaList_IE(0.0f));
            }else{//Isn't dropped
                isMovingLowerMenu = false;
            }
        }else{
            getClass.getHierarchy.charaListPack.SetActive(false);
            if(playMode == MenuManager.Mode.Normal){
                isMovingLowerMenu = false;
            }
        }
    }

    /// <summary>
    /// The close button hides the open list and stops change-angle modes without changing playMode,
    /// so the hide takes whichever path playMode currently selects.
    /// </summary>
    public void touchDown_CloseLowerMenu(){
        if(isTouchActive_MainScreen){
            if(touchingType != EventManager.TouchType.None || isMovingLowerMenu){
                Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
            }else{
                Audio2dPlayerKit.playSE(getClass.audioList.popDownSE01);

                hide_AllLowerMenu();
                stop_AllChangeAngleMode();
            }
        }
    }

    /// <summary>
    /// The hall list is checked on its own. The other five form an else-if chain, so one call
    /// starts at most two hide coroutines.
    /// </summary>
    public void hide_AllLowerMenu(){
        if(isDisplayedHallList){
            StartCoroutine(hide_HallList_IE());
        }
        if(isDisplayedWallList){
            StartCoroutine(hide_WallList_IE());
        }else if(isDisplayedFloorList){
            StartCoroutine(hide_FloorList_IE());
        }else if(isDisplayedRailList){
            StartCoroutine(hide_RailList_IE());
        }else if(isDisplayedDecoList){
            StartCoroutine(hide_DecoList_IE());
        }else if(isDisplayedCharaList){
            StartCoroutine(hide_CharaList_IE());
        }
    }

    /// <summary>
    /// Ends any active change-angle mode on the rail, deco and chara kits. It then sets all three
    /// stop flags, whether or not a mode was active.
    /// </summary>
    private void stop_AllChangeAngleMode(){
        if(getClass.railKit.isChangeAngleMode){
            getClass.railKit.end_ChangeAngleMode();
        }
        if(getClass.decoKit.isChangeAngleMode){
            getClass.decoKit.end_ChangeAngleMode();
        }
        if(getClass.charaKit.isChangeAngleMode){
            getClass.charaKit.end_ChangeAngleMode();
        }
        getClass.railKit.isStopTheCheckingTouchOf3D = true;
        getClass.decoKit.isStopTheCheckingTouchOf3D = true;
        getClass.charaKit.isStopTheCheckingTouchOf3D = true;
    }

    /// <summary>
    /// The flag is cleared before the coroutine starts, so repeated sub menu taps open the page
    /// only once.
    /// </summary>
    public void displayHowToPlayWhenFirst(){
        if(UserData.isFirstPlay_StoreEditor_B){
            UserData.isFirstPlay_StoreEditor_B = false;
            StartCoroutine(getClass.textFrameManager.display_AnyPackWithFrame_IE(getClass.textFrameManager.htp_PageB01Pack));
        }
    }

//Start
    private void Start () {
        // Must come first, because every later line and every handler reads through getClass.
        getClass = GetClass.self;

        playMode = MenuManager.Mode.Normal;
        RectTransform frameRectTrans = getClass.getHierarchy.subMenuFrame.GetComponent<RectTransform>();
        // The frame width becomes the slide distance for both sub menu coroutines. It is cached
        // once, so a later resize of the frame is not picked up.
        subMenuSize_w = frameRectTrans.sizeDelta.x;
    }
}
}
