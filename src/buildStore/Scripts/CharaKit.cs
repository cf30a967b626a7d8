/*
 * Places character models on a store's grid and keeps them in step with storeData.charaList, the
 * field's cell occupancy and itemList. buildToField rebuilds every model from a StoreData.
 * Dragging an icon from the list spawns a model: checkingTouchUpOfDrag_IE makes it follow the
 * touch, then touchUpItemFromList either records it or destroys it. Between list drags,
 * checkingTouchOf3D_IE polls touches every frame: it selects placed models, drags them after a
 * long press and snaps them to a cell, while the sub menu rotates, removes or deselects the
 * selected model. The touch state is shared with eventManager through getClass, which Start sets
 * only in StoreEdit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

namespace buildStore
{
public class CharaKit: MonoBehaviour
{
    /// <summary>
    /// Only StoreEdit makes Start fetch getClass, and makes buildToField fill stockList and
    /// register occupied cells.
    /// </summary>
    public CharaKit.PlayMode playingMode;
    /// <summary>
    /// True while a placed model is selected and the chara sub menu is shown. The touch loop uses
    /// it to decide between switching the selection and entering the mode.
    /// </summary>
    public bool   isChangeAngleMode;
    /// <summary>
    /// Models now in the field, as spawned by buildToField or accepted by touchUpItemFromList.
    /// </summary>
    public List<GameObject>itemList = new List<GameObject>();
    /// <summary>
    /// Parent of every spawned model. buildToField destroys all its children before rebuilding.
    /// </summary>
    public GameObject ObjectsForAttachParts;
    /// <summary>
    /// Setting this to true ends checkingTouchOf3D_IE at its next loop check. The coroutine resets
    /// it to false when it starts.
    /// </summary>
    public bool isStopTheCheckingTouchOf3D;
    private GetClass getClass;
    /// <summary>
    /// The model being dragged from the list, or the selected placed model. lightUp, roll and
    /// remove all read it, so it must be non-null for them.
    /// </summary>
    private GameObject   touched3dParts;
    /// <summary>
    /// Touch ID of the drag from the list, followed by checkingTouchUpOfDrag_IE.
    /// </summary>
    private int   touchingID;
    /// <summary>
    /// Local position of the list item's trigger object before the drag; it is restored at touch
    /// up.
    /// </summary>
    private Vector3 memorizeVec3 = new Vector3();

    public StoreData storeData{get;set;}
    public List<CharaKit.CharaType> stockList{get;private set;}
    /// <summary>
    /// Non-null from a list touch-down to its touch-up. While it is set, the loop condition of
    /// checkingTouchOf3D_IE is false, so that coroutine ends.
    /// </summary>
    public GameObject touchedItemBase{get; private set;}
    /// <summary>
    /// These forward to eventManager and menuManager through getClass, so they fail until Start has
    /// set it.
    /// </summary>
    private bool isTouchActive_MainScreen{ get{return getClass.eventManager.isTouchActive_MainScreen;} set{getClass.eventManager.isTouchActive_MainScreen = value;} }
    private EventManager.TouchType touchingType{ get{return getClass.eventManager.touchingType;} set{getClass.eventManager.touchingType = value;} }
    private bool isMovingLowerMenu{ get{return getClass.menuManager.isMovingLowerMenu;} }
    private Vector4 lightUpColor{ get{ return MakeKit.colorFromRGBA_max255(203,203,203,255);}}
    private Vector4 lightOffColor{ get{ return MakeKit.colorFromRGBA_max255(253,253,253,255);}}

public enum PlayMode
{
    StoreEdit, BuildStore
}

//以下のenum名を参照するprefab名としてfile-read/write処理に使用している
public enum CharaType
{
    /// <summary>
    /// The list item's typeIndex and getIconSprite(int) cast ints straight to this enum. Reordering
    /// names changes which character an index means, and also moves the getPrice thresholds.
    /// </summary>
    _01_Jackie_01_Apron, _01_Jackie_02_Pants, _01_Jackie_04_Pajamas, _01_Jackie_05_Cook, _01_Jackie_06_Skirt,
    _01_Jackie_07_Pants, _01_Jackie_08_Pants, _01_Jackie_09_Marine, _01_Jackie_10_Skirt, _01_Jackie_11_Apron,
    _01_Jackie_12_Skirt, _01_Jackie_13_Skirt, _01_Jackie_15_Skirt, _01_Jackie_16_Skirt, _01_Jackie_17_Skirt
}
/// <summary>
/// One placed character: grid cell x and z (rounded field-local coordinates) and Y rotation in
/// whole degrees.
/// </summary>
public struct CharaData
{
    public CharaType  type;
    public int    x;
    public int    z;
    public int    angle;
}
private static int DEF_PRICE_1500{ get{return 1500;}}
private static int DEF_PRICE_10000{ get{return 10000;}}
private static int DEF_PRICE_20000{ get{return 20000;}}

//enumの並び順が値段の順
public static int getPrice(CharaType type)
{
    // Tiers follow the enum order: _01_Jackie_05_Cook gives 1500, _01_Jackie_09_Marine (from
    // _07_Pants up) gives 10000, and _01_Jackie_12_Skirt and later give 20000.
    int to_return = DEF_PRICE_1500;
         if( type >= CharaType._01_Jackie_12_Skirt ){  to_return = DEF_PRICE_20000;}
    else if( type >= CharaType._01_Jackie_07_Pants ){  to_return = DEF_PRICE_10000;}
    return to_return;
}
public static int diamondOfUnlock(CharaType type)
{
    // Maps the price tier to diamonds: 1500 gives 0, 10000 gives 10, 20000 gives 20.
    int price = getPrice(type);
    int to_return = 0;
         if( price == DEF_PRICE_10000 ){  to_return = 10;}
    else if( price == DEF_PRICE_20000 ){  to_return = 20;}
    return to_return;
}

/// <summary>
/// Loads the icon from the "CharaIcon" resources, named after the enum value.
/// </summary>
public static Sprite getIconSprite(CharaType type){ return GetResourcesKit.sprite("CharaIcon", type.ToString());}
public static Sprite getIconSprite(int typeIndex){ return getIconSprite((CharaType) typeIndex);}
/// <summary>
/// Counts the enum's names, 15 as listed.
/// </summary>
public static int maxCountOfCharaType{get{return Enum.GetNames(typeof(CharaType)).Length;}}

//店に置けるキャラ（マスター）は一人だけ
public void touchDownItemFromList(GameObject itemBase)
{
    MakeKit.log("CharaKit : TouchDown item of list");

    if(isTouchActive_MainScreen)
    {
        // Besides the idle and still-menu checks, a character is only accepted while charaList is
        // empty, so a store holds at most one. Any other case plays the ng sound.
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) && (storeData.charaList.Count == 0) )
        {
            ItemBaseData_SE itemBaseScript = itemBase.GetComponent<ItemBaseData_SE>();
            CharaType typeOfItem = (CharaType) itemBaseScript.typeIndex;

            // Set first: every other handler requires TouchType.None, so they stay blocked until
            // touch up.
            touchingType      = EventManager.TouchType.CharaOfList;
            Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);
            getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
            StartCoroutine(getClass.menuManager.hide_CharaList_IE());
            // Disables the list's scrolling so the drag moves the model instead of the list.
            StartCoroutine(OFF_TheScrollRect_IE());
            touchedItemBase = itemBase;
            RectTransform rt_item    = itemBase.GetComponent<RectTransform>();
            // Picks the touch whose position overlaps the item's rect; the model and the trigger
            // follow that touch.
            touchingID  = ScreenTouchChecker.getOverlapTouchID(rt_item);
            Vector2 screenPos = ScreenTouchChecker.getTouchPositionFromID(touchingID);

            // The model is tagged "Chara" so that checkingTouchOf3D_IE can later recognise it as a
            // character.
            touched3dParts      = GetResourcesKit.makePrehabContents("_Chara", typeOfItem.ToString(), ObjectsForAttachParts, false);
            MemorizeString.getSelf(touched3dParts).text01 = "Chara";
            touched3dParts.transform.position = ObjectTouchChecker.getHitPointFromTouchPosition(screenPos, 9);
            lightUp(true);

            RectTransform rt_triggerObj  = itemBaseScript.triggerObject.GetComponent<RectTransform>();
            // The trigger's local position is saved before the trigger jumps to the touch, and
            // touchUpItemFromList puts it back.
            memorizeVec3    = rt_triggerObj.localPosition;
            rt_triggerObj.position        = screenPos;
            itemBaseScript.dragEvent.isActive = true;
            itemBaseScript.dragEvent.touchDownWithTouchID(touchingID);
            ChangeObjectKit.mostDownSiblingIndex(itemBase);
            // Moves the model with the touch each frame and calls touchUpItemFromList once the
            // drag ends.
            StartCoroutine(checkingTouchUpOfDrag_IE());
        }
        else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
    }
}

public void touchUpItemFromList()
{
    // Only acts on a drag that started from the list. The touch type is reset before anything else
    // so the other handlers work again.
    if(touchingType == EventManager.TouchType.CharaOfList)
    {
        touchingType = EventManager.TouchType.None;

        ItemBaseData_SE itemBaseScript = touchedItemBase.GetComponent<ItemBaseData_SE>();
        Vector3 posInField           = touched3dParts.transform.localPosition;
        itemBaseScript.dragEvent.stopDragging();
        itemBaseScript.triggerObject.GetComponent<RectTransform>().localPosition = memorizeVec3;
        ON_TheScrollRect();

        // For example, a local position of (3.4, 0.2, 5.6) rounds to cell (3, 0, 6), which must be
        // inside the store and free.
        Vector3 p = roundPosition(posInField);
        if(isPlaceToPut(p))
        {
            Audio2dPlayerKit.playSE(getClass.audioList.putSE01);
            // An accepted model stays selected, so touched3dParts is kept and the sub menu's roll
            // and remove act on it.
            isChangeAngleMode = true;
            getClass.eventManager.isRenewStoreData = true;
            getClass.getHierarchy.charaSubMenu.SetActive(true);
            itemList.Add(touched3dParts);

            CharaData itemInfo = new CharaData();
            itemInfo.type  = (CharaType) itemBaseScript.typeIndex;
            itemInfo.x     = (int)p.x;
            itemInfo.z     = (int)p.z;
            // The starting angle is the spawned prefab's own Y rotation, rounded to whole degrees.
            itemInfo.angle = (int) System.Math.Round( touched3dParts.transform.localEulerAngles.y );
            storeData.charaList.Add(itemInfo);
            getClass.eventManager.setDataOf3dPartsInField(p, "Chara");
            touched3dParts.transform.localPosition = p;
        }
        else
        {
            // The fades started by lightUp(true) are stopped on each child before the model is
            // destroyed.
            foreach(Transform childTr in touched3dParts.transform){ FadeKit.stop(childTr.gameObject);}
            GameObject.Destroy(touched3dParts);
            touched3dParts = null;
            if(!isMovingLowerMenu){StartCoroutine(getClass.menuManager.delayDisplay_CharaList_IE(0f));}
        }

        touchedItemBase = null;
        // touchedItemBase is null again, so the 3D touch loop can run once more.
        StartCoroutine(checkingTouchOf3D_IE());
    }
}

/// <summary>
/// Drops Y and rounds X and Z with Math.Round, which rounds halves to even: 2.5 gives 2 and 3.5
/// gives 4.
/// </summary>
private Vector3 roundPosition(Vector3 pos)
{
    return new Vector3( (float)System.Math.Round( pos.x ), 0, (float)System.Math.Round( pos.z ) );
}
//店の中で、他のパーツが無い場所か
private bool isPlaceToPut(Vector3 p)
{
    // Cells run from 1 to the store size inclusive. With storeSize_x 5, x = 0 is rejected and x =
    // 5 is accepted.
    bool inStore = (p.x <= storeData.storeSize_x) && (p.z <= storeData.storeSize_z) && (p.x >= 1) && (p.z >= 1);
    return inStore && !getClass.eventManager.isThere3dParts(ChangeKit.toString(p));
}
private int indexOfCharaData(Vector3 position)
{
    Vector3 p = roundPosition(position);
    return storeData.charaList.FindIndex(data => (data.x == (int)p.x) && (data.z == (int)p.z));
}

private void lightUp(bool isOn)
{
    // On, each child's color loops toward lightUpColor over 0.5 s. Off, the loop stops and the
    // color is set to lightOffColor.
    foreach(Transform childTr in touched3dParts.transform)
    {
        if(isOn){ FadeKit.LoopColorTo(childTr.gameObject, lightUpColor, 0.5f, 0f, true);}
        else
        {
            FadeKit.stop(childTr.gameObject);
            ChangeObjectKit.color(childTr.gameObject, lightOffColor);
        }
    }
}

public void touchDown_CSM_Ok()
{
    // Ends the selection: back to Normal mode, the model unhighlighted and the character list
    // shown again.
    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {
            Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
            getClass.menuManager.playMode = MenuManager.Mode.Normal;
            end_ChangeAngleMode();
            StartCoroutine(getClass.menuManager.delayDisplay_CharaList_IE(0f));
        }
        else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
    }
}

public void touchDown_CSM_Roll()
{
    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {
            Audio2dPlayerKit.playSE(getClass.audioList.rollSE01);
            getClass.eventManager.isRenewStoreData = true;
            // The entry is found by the model's current cell. The angle steps by 90 and wraps: 270
            // becomes (270 + 90) % 360 = 0.
            int index = indexOfCharaData(touched3dParts.transform.localPosition);
            CharaData data = storeData.charaList[index];
            data.angle = (data.angle + 90) % 360;
            storeData.charaList[index] = data;
            touched3dParts.transform.localEulerAngleSet_y(data.angle);
        }
        else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
    }
}

public void touchDown_CSM_Remove()
{
    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {
            Audio2dPlayerKit.playSE(getClass.audioList.removeSE01);
            getClass.eventManager.isRenewStoreData = true;
            // The position is read before the model is destroyed, because it is needed to find
            // both the data entry and the occupied cell.
            Vector3   pos = touched3dParts.transform.localPosition;
            storeData.charaList.RemoveAt(indexOfCharaData(pos));
            getClass.eventManager.removeDataOf3dPartsInField(pos);
            itemList.Remove(touched3dParts);
            GameObject.Destroy(touched3dParts);
            touched3dParts              = null;
            getClass.menuManager.playMode = MenuManager.Mode.Normal;
            isChangeAngleMode           = false;
            getClass.getHierarchy.charaSubMenu.SetActive(false);
            StartCoroutine(getClass.menuManager.delayDisplay_CharaList_IE(0f));
        }
        else{Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);}
    }
}

public void end_ChangeAngleMode()
{
    isChangeAngleMode = false;
    getClass.getHierarchy.charaSubMenu.SetActive(false);
    // lightUp reads touched3dParts, so it must run before the field is cleared.
    lightUp(false);
    touched3dParts = null;
}

/// <summary>
/// Runs one step per frame with three phases: waiting for a touch, a press held on a model, and
/// dragging it (touchingType CharaOf3D).
/// </summary>
public IEnumerator checkingTouchOf3D_IE()
{
    MakeKit.log("CharaKit : Start CheckingTouchOf3D_IE");
    isStopTheCheckingTouchOf3D  = false;
    bool   isTouching        = false;
    Vector3 firstPartsVec3     = new Vector3();
    int   touchIDOf3dParts = 0;
    while( (touchedItemBase == null) &&  (!isStopTheCheckingTouchOf3D))
    {
        if(touchingType == EventManager.TouchType.None)
        {
            if(!isTouching)
            {
                // New touches are ignored while the lower menu moves or textFrame_L is open.
                if(ScreenTouchChecker.isTouchDown && !isMovingLowerMenu && !getClass.textFrameManager.textFrame_L.activeSelf)
                {
                    GameObject obj = ObjectTouchChecker.getObjectFromTouchPosition(ScreenTouchChecker.getFirstTouchPosition, 10);
                    if( (obj != null) && (MemorizeString.getSelf(obj).text01 == "Chara") )
                    {
                        // When a model is already selected, that one is unhighlighted before the
                        // selection switches. Otherwise the mode is entered and the list is
                        // hidden.
                        if(isChangeAngleMode){ lightUp(false);}
                        else
                        {
                            isChangeAngleMode = true;
                            getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
                            StartCoroutine(getClass.menuManager.hide_CharaList_IE());
                            getClass.getHierarchy.charaSubMenu.SetActive(true);
                        }

                        Audio2dPlayerKit.playSE(getClass.audioList.attachSE01);
                        touched3dParts = obj;
                        lightUp(true);
                        firstPartsVec3    = touched3dParts.transform.localPosition;
                        // Cancels any field drag, so this touch only acts on the model.
                        getClass.fieldDragPlayer.cancelTheDragging();
                        isTouching        = true;
                        touchIDOf3dParts  = ScreenTouchChecker.getFirstTouchDownID;
                        // Starts the long-press timer for this touch.
                        getClass.touchingTimeCounter.start(touchIDOf3dParts);
                    }
                }
            }
            else
            {
                //長押しでドラッグ開始
                if(getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Completion)
                {
                    touchingType    = EventManager.TouchType.CharaOf3D;
                    isTouching    = false;
                    Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);
                    touched3dParts.transform.position = ObjectTouchChecker.getHitPointFromTouchPosition(ScreenTouchChecker.getTouchPositionFromID(touchIDOf3dParts), 9);
                }
                else if(getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Standby)
                {
                    // The timer went back to Standby without completing, so the press ends without
                    // a drag and the model stays selected.
                    isTouching  = false;
                }
            }
        }
        else if(touchingType == EventManager.TouchType.CharaOf3D)
        {
            if( ScreenTouchChecker.isDragging(touchIDOf3dParts) )
            {
                touched3dParts.transform.position = ObjectTouchChecker.getHitPointFromTouchPosition(ScreenTouchChecker.getTouchPositionFromID(touchIDOf3dParts), 9);
            }
            else
            {
                // On release, the entry is found by its pre-drag cell (firstPartsVec3). The old
                // cell is freed and the new one taken, or the model snaps back to firstPartsVec3.
                touchingType                  = EventManager.TouchType.None;
                Vector3   roundPosInField = roundPosition(touched3dParts.transform.localPosition);
                if(isPlaceToPut(roundPosInField))
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.putSE01);
                    getClass.eventManager.isRenewStoreData = true;
                    int index = indexOfCharaData(firstPartsVec3);
                    CharaData data = storeData.charaList[index];
                    data.x = (int)roundPosInField.x;
                    data.z = (int)roundPosInField.z;
                    storeData.charaList[index] = data;
                    getClass.eventManager.removeDataOf3dPartsInField(firstPartsVec3);
                    getClass.eventManager.setDataOf3dPartsInField(roundPosInField, "Chara");
                    touched3dParts.transform.localPosition = roundPosInField;
                }
                else
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                    touched3dParts.transform.localPosition = firstPartsVec3;
                }
            }
        }

        // Waits one frame between polls.
        yield return null;
    }
    MakeKit.log("CharaKit : End CheckingTouchOf3D_IE");
}

private IEnumerator checkingTouchUpOfDrag_IE()
{
    bool   isDragging = true;
    // Ends only when the touch stops dragging; each frame before that, the model follows the
    // touch.
    while(isDragging)
    {
        if( !ScreenTouchChecker.isDragging(touchingID) )
        {
            isDragging = false;
            touchUpItemFromList();
        }
        else
        {
            touched3dParts.transform.position = ObjectTouchChecker.getHitPointFromTouchPosition(ScreenTouchChecker.getTouchPositionFromID(touchingID), 9);
        }

        yield return null;
    }
}

private IEnumerator OFF_TheScrollRect_IE()
{
    ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Chara.GetComponent<ScrollRect>();
    // Inertia is off for one frame to stop any running fling. Then it is restored and the rect and
    // scrollbar are disabled until ON_TheScrollRect.
    sr.inertia    = false;
    yield return null;
    sr.inertia    = true;
    sr.enabled    = false;
    getClass.getHierarchy.charaListScrollbar.GetComponent<Scrollbar>().enabled = false;
}
private void ON_TheScrollRect()
{
    getClass.getHierarchy.infiniteScrollPanel_Chara.GetComponent<ScrollRect>().enabled = true;
    getClass.getHierarchy.charaListScrollbar.GetComponent<Scrollbar>().enabled = true;
}


public void buildToField(StoreData sd)
{
    // Destroy is deferred to the end of the frame, so the old children still exist while the new
    // ones are made.
    foreach(Transform childTransform in ObjectsForAttachParts.transform){GameObject.Destroy(childTransform.gameObject);}
    if(itemList.Count > 0){itemList.Clear();}
    storeData = sd;
    if(playingMode == PlayMode.StoreEdit){stockList = UserData.charaStockList;}

    foreach(CharaData data in storeData.charaList)
    {
        Vector3 pos = new Vector3( data.x, 0, data.z );
        GameObject prehub = GetResourcesKit.makePrehabContents("_Chara", data.type.ToString(), ObjectsForAttachParts, false);
        prehub.transform.localPosition = pos;
        prehub.transform.localEulerAngleSet_y(data.angle);
        MemorizeString.getSelf(prehub).text01 = "Chara";

        itemList.Add(prehub);
        // Cells are registered as occupied only in StoreEdit, where the touch handlers run.
        if(playingMode == PlayMode.StoreEdit){getClass.eventManager.setDataOf3dPartsInField(pos, "Chara");}
    }
}

void Start ()
{
    // In BuildStore, getClass stays null.
    if(playingMode == PlayMode.StoreEdit)
    {
        getClass = GetClass.self;
    }
}


}
}
