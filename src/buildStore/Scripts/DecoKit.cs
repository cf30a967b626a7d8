/*
 * Lets the player place, move, rotate and remove decorations (chairs, tables, other items) on the
 * integer grid of a store floor, and records each one as a DecoData in storeData.decoList.
 * Dragging an item out of the scrolling list goes touchDownItemFromList, then
 * checkingTouchUpOfDrag_IE each frame, then touchUpItemFromList, which either places the object or
 * destroys it. checkingTouchOf3D_IE is a per-frame loop that picks placed objects, moves them
 * after a long press, and stops while a list drag is active; touchUpItemFromList restarts it.
 * Every handler checks touchingType and isTouchActive_MainScreen, which live on eventManager, and
 * cell occupancy is also registered there. Per-type stock counts in stockDict go down on each
 * placement and up on each removal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;



namespace buildStore
{



/// <summary>
/// Start must run before any touch handler, because every handler reads getClass, which is assigned
/// only in StoreEdit mode.
/// </summary>
public class DecoKit: MonoBehaviour
{
    /// <summary>
    /// Only StoreEdit sets getClass, loads stockDict, deducts stock and registers occupied cells;
    /// BuildStore only instantiates the objects in buildToField.
    /// </summary>
    public DecoKit.PlayMode playingMode;//デバッグ用
    /// <summary>
    /// True while a placed object is selected and decoSubMenu is shown; a tap on another object
    /// then only moves the highlight instead of entering the mode again.
    /// </summary>
    public bool   isChangeAngleMode;
    /// <summary>
    /// Holds the spawned decoration objects; it is refilled by buildToField and appended to on each
    /// placement from the list.
    /// </summary>
    public List<GameObject>itemList = new List<GameObject>();
    /// <summary>
    /// Parent of every spawned decoration, so localPosition x/z is the grid cell and y stays 0.
    /// </summary>
    public GameObject ObjectsForAttachParts;
    /// <summary>
    /// Set from outside to end checkingTouchOf3D_IE on its next frame; the coroutine clears it when
    /// it starts, so a value set earlier has no effect.
    /// </summary>
    public bool isStopTheCheckingTouchOf3D;
    private GetClass getClass;
    /// <summary>
    /// The object being dragged or the one currently selected; Roll, Remove and end_ChangeAngleMode
    /// dereference it, so it must be non-null when they run.
    /// </summary>
    private GameObject   touched3dParts;
    /// <summary>
    /// Touch ID followed by checkingTouchUpOfDrag_IE during a drag from the list.
    /// </summary>
    private int   touchingID;
    /// <summary>
    /// Original localPosition of the list item's trigger object, moved to the finger during the
    /// drag and put back on touch up.
    /// </summary>
    private Vector3 memorizeVec3 = new Vector3();
    private Vector3 firstDummyVec3InScreen = new Vector3();

    public StoreData storeData{get;set;}
    /// <summary>
    /// Remaining count per type; the indexer throws KeyNotFoundException for a type that is not a
    /// key, so every type that reaches the handlers must be present.
    /// </summary>
    public Dictionary<DecoKit.DecoType, int> stockDict{get;private set;}
    /// <summary>
    /// Non-null only during a drag from the list, and that ends checkingTouchOf3D_IE's loop, so the
    /// field picker and the list drag never run at the same time.
    /// </summary>
    public GameObject touchedItemBase{get; private set;}
    /// <summary>
    /// Both this and touchingType pass straight through to eventManager, so other components see
    /// and block the same touch state.
    /// </summary>
    private bool isTouchActive_MainScreen{ get{return getClass.eventManager.isTouchActive_MainScreen;} set{getClass.eventManager.isTouchActive_MainScreen = value;} }
    private EventManager.TouchType touchingType{ get{return getClass.eventManager.touchingType;} set{getClass.eventManager.touchingType = value;} }
    private bool isMovingLowerMenu{ get{return getClass.menuManager.isMovingLowerMenu;} }
    /// <summary>
    /// Selection pulses children toward lightUpColor; deselection stops the pulse and sets
    /// lightOffColor directly.
    /// </summary>
    private Vector4 lightUpColor{ get{ return MakeKit.colorFromRGBA_max255(203,203,203,255);}}
    private Vector4 lightOffColor{ get{ return MakeKit.colorFromRGBA_max255(253,253,253,255);}}



public enum PlayMode
{
    StoreEdit, BuildStore
}

//以下の数値とenum宣言を参照するprefab名としてfile-read/write処理に使用している
public enum DecoType
{
    /// <summary>
    /// Values follow declaration order, and ItemBaseData_SE.typeIndex plus the int overloads below
    /// are cast straight to this enum, so inserting or reordering members changes which type an
    /// index means.
    /// </summary>
    Chair_01_01_01  ,  Chair_01_01_02 ,  Chair_01_01_03 ,  Chair_01_01_04 ,  Chair_01_01_05,  Chair_01_01_06 ,
    Chair_03_01_01  ,  Chair_03_01_02 ,  Chair_03_01_03 ,  Chair_04_01_01 ,
    Chair_02_01_01  ,  Chair_02_01_02 ,  Chair_02_01_03 ,  Chair_02_01_04 ,  Chair_02_01_05 ,  Chair_02_01_06 ,Chair_02_01_07  ,  Chair_02_01_08 ,
    Table_01_01_01, Table_01_01_02, Table_01_01_03, Table_01_01_04, Table_01_01_05, Table_01_01_06,
    Table_01_02_01, Table_01_02_02, Table_01_02_03, Table_01_02_04, Table_01_02_05, Table_01_02_06,
    Table_03_01_01, Table_03_01_02, Table_03_01_03,
    Table_04_01_01,
    Table_02_01_01, Table_02_01_02, Table_02_01_03, Table_02_01_04, Table_02_01_05,  Table_02_01_06 ,Table_02_01_07 , Table_02_01_08  , Table_02_01_09  , Table_02_01_10,
    Table_02_01_21,  Table_02_01_22  , Table_02_01_23,
    Table_02_02_01 , Table_02_02_02  , Table_02_02_03  , Table_02_02_04  , Table_02_02_05  , Table_02_02_06  , Table_02_02_07  ,
    Table_02_02_08  ,  Table_02_02_09  ,  Table_02_02_10,  Table_02_02_21  ,  Table_02_02_22  ,  Table_02_02_23 ,
    Deco_02_01,  Deco_01_01
}
/// <summary>
/// One placed decoration: the integer grid cell (x, z) under ObjectsForAttachParts and a Y rotation
/// in whole degrees.
/// </summary>
public struct DecoData
{
    public DecoType  type;
    public int    x;
    public int    z;
    /// <summary>
    /// Starts as the rounded Y rotation of the new object and then changes only in steps of 90
    /// through rollTheAngleOfDecoDataOfStoreData.
    /// </summary>
    public int    angle;
}
/// <summary>
/// diamondOfUnlock tells the tiers apart by comparing against these values, so they must stay
/// distinct.
/// </summary>
private static int DEF_PRICE_2000{ get{return 2000;}}
private static int DEF_PRICE_4000{ get{return 4000;}}
private static int DEF_PRICE_8000{ get{return 8000;}}
private static int DEF_PRICE_16000{ get{return 16000;}}

/// <summary>
/// Each declared DecoType maps to one of four price tiers; the else branch is reached only by an
/// int cast to a value outside the enum, which logs and returns 0.
/// </summary>
public static int getPrice(DecoType type)
{
    int to_return = 0;
         if( type == DecoType.Chair_01_01_01 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Chair_01_01_02 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Chair_01_01_03 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Chair_01_01_04 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Chair_01_01_05 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Chair_01_01_06 ){      to_return = DEF_PRICE_2000;}

    else if( type == DecoType.Chair_03_01_01 ){      to_return = DEF_PRICE_4000;}
    else if( type == DecoType.Chair_03_01_02 ){      to_return = DEF_PRICE_4000;}
    else if( type == DecoType.Chair_03_01_03 ){      to_return = DEF_PRICE_4000;}

    else if( type == DecoType.Chair_04_01_01 ){      to_return = DEF_PRICE_8000;}

    else if( type == DecoType.Chair_02_01_01 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_02 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_03 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_04 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_05 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_06 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_07 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Chair_02_01_08 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_01_01_01 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_01_02 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_01_03 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_01_04 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_01_05 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_01_06 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_02_01 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_02_02 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_02_03 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_02_04 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_02_05 ){      to_return = DEF_PRICE_2000;}
    else if( type == DecoType.Table_01_02_06 ){      to_return = DEF_PRICE_2000;}

    else if( type == DecoType.Table_03_01_01 ){      to_return = DEF_PRICE_4000;}
    else if( type == DecoType.Table_03_01_02 ){      to_return = DEF_PRICE_4000;}
    else if( type == DecoType.Table_03_01_03 ){      to_return = DEF_PRICE_4000;}

    else if( type == DecoType.Table_04_01_01 ){      to_return = DEF_PRICE_8000;}

    else if( type == DecoType.Table_02_01_01 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_02 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_03 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_04 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_05 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_06 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_07 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_08 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_09 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_10 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_21 ){      to_return = DEF_PRICE_16000;}

    else if( type == DecoType.Table_02_01_22 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_01_23 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_01 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_02 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_03 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_04 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_05 ){      to_return = DEF_PRICE_16000;}

    else if( type == DecoType.Table_02_02_06 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_07 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_08 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_09 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_10 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_21 ){      to_return = DEF_PRICE_16000;}

    else if( type == DecoType.Table_02_02_22 ){      to_return = DEF_PRICE_16000;}
    else if( type == DecoType.Table_02_02_23 ){      to_return = DEF_PRICE_16000;}
   else if( type == DecoType.Deco_02_01 ){      to_return = DEF_PRICE_4000;}
    else if( type == DecoType.Deco_01_01 ){      to_return = DEF_PRICE_8000;}

    else{Debug.Log("ERROR! DecoKit : No price type");}

    // A return of 0 means an unknown type; diamondOfUnlock turns that into 1.
    return to_return;
}   
/// <summary>
/// Derives the unlock cost from the price tier, e.g. Table_04_01_01 gives 8000 and then 10;
/// Chair_02_01_03 gives 16000 and then 20.
/// </summary>
public static int diamondOfUnlock(DecoType type)
{
    int price = getPrice(type);
    int to_return = 1;

    // The lowest tier costs nothing to unlock; any price outside the four tiers keeps the starting
    // value 1 and logs an error.
    if(price == DEF_PRICE_2000 ){      to_return = 0;}
    else if( price == DEF_PRICE_4000 ){      to_return = 5;}
    else if( price == DEF_PRICE_8000 ){      to_return = 10;}
    else if( price == DEF_PRICE_16000){      to_return = 20;}
    else{Debug.Log("ERROR! DecoKit : No diamond type");}

    return to_return;
}

/// <summary>
/// The enum and int overloads reduce to the member name, which is the file name looked up under
/// DecoIcon; getTexture below does the same under Store/Deco.
/// </summary>
public static Sprite getIconSprite(DecoType type){ return getIconSprite(type.ToString());}
public static Sprite getIconSprite(int typeIndex){ return getIconSprite((DecoType) typeIndex);}
public static Sprite getIconSprite(string fileName){ return GetResourcesKit.sprite("DecoIcon", fileName);}
public static Texture getTexture(DecoType type)
{
    string str = type.ToString();
    return getTexture(str);
}
public static Texture getTexture(int index){ return getTexture((DecoType)index);}
public static Texture getTexture(string fileName){ return GetResourcesKit.texture("Store", "Deco", fileName);}
/// <summary>
/// Counts the enum's declared names; it is not the highest value plus one unless values stay
/// contiguous from 0, as they are now.
/// </summary>
public static int maxCountOfDecoType{get{return Enum.GetNames(typeof(DecoType)).Length;}}

/// <summary>
/// Starts dragging a new copy of a list item into the field; it is refused with the ng sound when
/// another touch is in progress, the lower menu is moving or the stock is 0, and silently ignored
/// while the main screen is inactive.
/// </summary>
public void touchDownItemFromList(GameObject itemBase)
{
    MakeKit.log("DecoKit : TouchDown item of list");

    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {
            ItemBaseData_SE itemBaseScript = itemBase.GetComponent<ItemBaseData_SE>();
            DecoType typeOfItem = (DecoType) itemBaseScript.typeIndex;

            // The stock is checked here but deducted only on a successful drop in
            // touchUpItemFromList, so a cancelled drag costs nothing.
            if(stockDict[typeOfItem] > 0)
            {
                touchingType      = EventManager.TouchType.DecoOfList;
                Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);
                getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
                // Hides the list while the item is dragged; touchUpItemFromList redisplays it only
                // if the drop fails.
                StartCoroutine(getClass.menuManager.hide_DecoList_IE()); //MenuManager内でロックをする
                // Freezes the list so the drag does not also scroll it; ON_TheScrollRect
                // re-enables it on touch up.
                StartCoroutine(OFF_TheScrollRect_IE());
                touchedItemBase = itemBase;
                EventTriggerSupporter.DragEvent dragEvent = itemBaseScript.dragEvent;
                RectTransform rt_item    = itemBase.GetComponent<RectTransform>();
                // Finds which active touch lies over the item, so later frames follow that finger
                // even with several touches down.
                touchingID  = ScreenTouchChecker.getOverlapTouchID(rt_item);
                Vector2 screenPos = ScreenTouchChecker.getTouchPositionFromID(touchingID);

                string   typeName   = typeOfItem.ToString();
                // First character of the type name, e.g. "C" for Chair_01_01_01 or "T" for a
                // table.
                string   resourcesName = typeName.Substring(0, 1);
                touched3dParts      = GetResourcesKit.makePrehabContents("_Deco", typeName, ObjectsForAttachParts, false);
                // Tags the object: text01 "Deco" is what checkingTouchOf3D_IE tests to accept a
                // tapped object, and text03 is parsed back into the DecoType on removal.
                MemorizeString subscriptStr = MemorizeString.getSelf(touched3dParts);
                subscriptStr.text01 = "Deco";
                subscriptStr.text02 = resourcesName;
                subscriptStr.text03 = typeName;

                // Layer 9 is used by every drag in this class to turn a screen position into a
                // world point, so a list drag and a field drag follow the finger the same way.
                Vector3 hitPoint = ObjectTouchChecker.getHitPointFromTouchPosition(screenPos, 9);

                touched3dParts.transform.position = hitPoint;

                // Highlights each direct child; the same loop shape later stops the pulse, so only
                // direct children are ever affected.
                foreach(Transform childTr in touched3dParts.transform)
                {
                    FadeKit.LoopColorTo(childTr.gameObject, lightUpColor, 0.5f, 0f, true);
                }

                RectTransform rt_triggerObj  = itemBaseScript.triggerObject.GetComponent<RectTransform>();
                // Saved before moving the trigger object to the finger, so touchUpItemFromList can
                // return it to its slot in the list.
                memorizeVec3    = rt_triggerObj.localPosition;
                rt_triggerObj.position        = screenPos;
                dragEvent.isActive               = true;
                dragEvent.touchDownWithTouchID(touchingID);
                ChangeObjectKit.mostDownSiblingIndex(itemBase);
                // Polls this drag every frame and calls touchUpItemFromList once the touch ends.
                StartCoroutine(checkingTouchUpOfDrag_IE());
            }
            else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
        }
        else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
    }
}

/// <summary>
/// Ends a list drag by snapping the object to the nearest cell and either placing it or destroying
/// it; the DecoOfList check makes a second call do nothing.
/// </summary>
public void touchUpItemFromList()
{
    if(touchingType == EventManager.TouchType.DecoOfList)
    {
        touchingType = EventManager.TouchType.None;

        ItemBaseData_SE itemBaseScript = touchedItemBase.GetComponent<ItemBaseData_SE>();
        EventTriggerSupporter.DragEvent dragEvent = itemBaseScript.dragEvent;
        // The local position is read before the drag stops, while the object still sits where the
        // finger left it.
        Vector3 posInField           = touched3dParts.transform.localPosition;
        dragEvent.stopDragging();
        RectTransform rt = itemBaseScript.triggerObject.GetComponent<RectTransform>();
        rt.localPosition = memorizeVec3;
        ON_TheScrollRect();

        // Math.Round rounds halves to even, so local (2.6, _, 4.5) becomes cell (3, 4) and 3.5
        // becomes 4.
        int   x = (int) System.Math.Round( posInField.x );
        int   z = (int) System.Math.Round( posInField.z );
        Vector3 p = new Vector3( x, 0, z );
        string   posStr = ChangeKit.toString(p);
        bool   putDeco = false;
        // Valid cells run from 1 to storeSize inclusive on both axes; a drop outside them is
        // discarded with no ng sound.
        if( (x <= storeData.storeSize_x) && (z <= storeData.storeSize_z) && (x >= 1) && (z >= 1) )
        {
            // An occupied cell plays the ng sound and then falls through to the discard branch,
            // just as an out-of-range drop does.
            if(getClass.eventManager.isThere3dParts(posStr)){Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);}
            else                                       {putDeco = true;}
        }

        if(putDeco)
        {
            Audio2dPlayerKit.playSE(getClass.audioList.putSE01);
            // The new object stays selected, still pulsing, with decoSubMenu open, so it can be
            // rotated or removed at once.
            isChangeAngleMode = true;
            if(!getClass.eventManager.isRenewStoreData){getClass.eventManager.isRenewStoreData = true;}
            getClass.getHierarchy.decoSubMenu.SetActive(true);
            float angle_y = touched3dParts.transform.localEulerAngles.y;
            DecoType    typeOfItem = (DecoType) itemBaseScript.typeIndex;
            // The cell is registered inside addDecoDataToStoreData before the snap, which means
            // later drops onto this cell fail the occupancy check.
            itemList.Add(touched3dParts);

            addDecoDataToStoreData(p, angle_y, typeOfItem);
            touched3dParts.transform.localPosition = p;
            InfinityDecoScroll_SE idScroll     = getClass.getHierarchy.infiniteView_Deco.GetComponent<InfinityDecoScroll_SE>();
            // Stock and the list's stock display drop together, so the two stay in step.
            stockDict[typeOfItem]--;
            idScroll.changeStock(typeOfItem, -1);
        }
        else
        {
            // Stops the pulse before destroying the object, so no fade keeps running on it.
            foreach(Transform childTr in touched3dParts.transform)
            {
                FadeKit.stop(childTr.gameObject);
            }
            GameObject.Destroy(touched3dParts);
            touched3dParts = null;
            if(!isMovingLowerMenu){StartCoroutine(getClass.menuManager.delayDisplay_DecoList_IE(0f));}
        }

        touchedItemBase = null;
        // The field picker loop exited when touchedItemBase was set, so it has to be started again
        // now that the drag is over.
        StartCoroutine(checkingTouchOf3D_IE());
    }
}

/// <summary>
/// Appends one record and marks its cell occupied; callers pass an already rounded position, so the
/// rounding here changes nothing for them.
/// </summary>
private void addDecoDataToStoreData(Vector3 position, float angle_y, DecoType type)
{
    DecoKit.DecoData itemInfo = new DecoKit.DecoData();
    int x   = (int) System.Math.Round( position.x );
    int z   = (int) System.Math.Round( position.z );
    int angle = (int) System.Math.Round( angle_y );
    itemInfo.type = type;
    itemInfo.x  = x;
    itemInfo.z  = z;
    itemInfo.angle = angle;
    storeData.decoList.Add(itemInfo);

    getClass.eventManager.setDataOf3dPartsInField(position, "Deco");
}
/// <summary>
/// Removes the first record at the rounded cell; this matches the right one because placement
/// refuses occupied cells, which keeps one record per cell.
/// </summary>
private void removeDecoDataFromStoreData(Vector3 position)
{
    int x   = (int) System.Math.Round( position.x );
    int z   = (int) System.Math.Round( position.z );
    int removeIndex = 0;
    for(int N = 0; N < storeData.decoList.Count; N++)
    {
        DecoKit.DecoData data = storeData.decoList[N];
        if( (data.x == x) &&  (data.z == z) )
        {
            removeIndex   = N;
            break;
        }
    }

    storeData.decoList.RemoveAt(removeIndex);
}

/// <summary>
/// Moves the first record found at the old cell to the new one; if no record matches, the list is
/// left unchanged.
/// </summary>
private void changeDecoDataOfStoreData(Vector3 oldPosition, Vector3 newPosition)
{
    int oldX = (int) System.Math.Round( oldPosition.x );
    int oldZ = (int) System.Math.Round( oldPosition.z );
    int newX = (int) System.Math.Round( newPosition.x );
    int newZ = (int) System.Math.Round( newPosition.z );

    for(int N = 0; N < storeData.decoList.Count; N++)
    {
        DecoKit.DecoData partsData = storeData.decoList[N];

        if( (partsData.x == oldX) && (partsData.z == oldZ) )
        {

            partsData.x = newX;
            partsData.z = newZ;
            // DecoData is a struct, so the edited copy has to be written back into the list, or
            // the change is lost.
            storeData.decoList[N] = partsData;
            break;
        }
    }
}
/// <summary>
/// Rotates the record at (x, z) by a quarter turn and returns the new angle, e.g. 270 becomes 360
/// and then wraps to 0; it returns 0 if no record is at that cell.
/// </summary>
private int rollTheAngleOfDecoDataOfStoreData(int x, int z)
{
    int angle = 0;
    for(int N = 0; N < storeData.decoList.Count; N++)
    {
        DecoKit.DecoData partsData = storeData.decoList[N];
        if( (partsData.x == x) && (partsData.z == z) )
        {
            partsData.angle += 90;
            if(partsData.angle >= 360){partsData.angle = 0;}
            angle = partsData.angle;
            storeData.decoList[N] = partsData;
            break;
        }
    }

    return angle;
}

/// <summary>
/// Confirms the current selection: it removes the highlight, closes decoSubMenu and brings the list
/// back.
/// </summary>
public void touchDown_DSM_Ok()
{
    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {
            Audio2dPlayerKit.playSE(getClass.audioList.popUpSE01);
            getClass.menuManager.playMode = MenuManager.Mode.Normal;
            end_ChangeAngleMode();
            StartCoroutine(getClass.menuManager.delayDisplay_DecoList_IE(0f));
        }
        else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
    }
}

/// <summary>
/// Rotates the selected object; the stored angle is updated first and then copied to the transform,
/// so data and view show the same value.
/// </summary>
public void touchDown_DSM_Roll()
{
    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {
            Audio2dPlayerKit.playSE(getClass.audioList.rollSE01);
            if(!getClass.eventManager.isRenewStoreData){getClass.eventManager.isRenewStoreData = true;}
            // Uses the object's current cell to find its record, which holds because placement
            // always snaps it to whole coordinates.
            Transform   tr     = touched3dParts.transform;
            Vector3   pos   = tr.localPosition;
            int     x  = (int) System.Math.Round( pos.x );
            int     z  = (int) System.Math.Round( pos.z );

            int angle             = rollTheAngleOfDecoDataOfStoreData(x, z);
            tr.localEulerAngleSet_y(angle);
        }
        else { Audio2dPlayerKit.playSE(getClass.audioList.ngSE01); }
    }
}

/// <summary>
/// Deletes the selected object, frees its cell, refunds one unit of stock and closes decoSubMenu.
/// </summary>
public void touchDown_DSM_Remove()
{
    if(isTouchActive_MainScreen)
    {
        if( (touchingType == EventManager.TouchType.None) && (!isMovingLowerMenu) )
        {

            Audio2dPlayerKit.playSE(getClass.audioList.removeSE01);
            if(!getClass.eventManager.isRenewStoreData){getClass.eventManager.isRenewStoreData = true;}
            Vector3   pos = touched3dParts.transform.localPosition;
            removeDecoDataFromStoreData(pos);
            getClass.eventManager.removeDataOf3dPartsInField(pos);
            MemorizeString subscriptStr = MemorizeString.getSelf(touched3dParts);
            // Recovers the type from the name stored at spawn time rather than from the record,
            // which has already been removed.
            DecoType typeOfItem      = (DecoType) Enum.Parse(typeof(DecoType), subscriptStr.text03);

            stockDict[typeOfItem]++;
            InfinityDecoScroll_SE idScroll = getClass.getHierarchy.infiniteView_Deco.GetComponent<InfinityDecoScroll_SE>();
            idScroll.changeStock(typeOfItem, 1);
            
            GameObject.Destroy(touched3dParts);
            touched3dParts              = null;
            getClass.menuManager.playMode = MenuManager.Mode.Normal;
            isChangeAngleMode           = false;
            getClass.getHierarchy.decoSubMenu.SetActive(false);
            StartCoroutine(getClass.menuManager.delayDisplay_DecoList_IE(0f));

            
        }
        else{Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);}
    }
}

/// <summary>
/// Requires a selection, since it walks touched3dParts' children without a null check.
/// </summary>
public void end_ChangeAngleMode()
{
    isChangeAngleMode = false;
    getClass.getHierarchy.decoSubMenu.SetActive(false);
    foreach(Transform childTr in touched3dParts.transform)
    {
        FadeKit.stop(childTr.gameObject);
        ChangeObjectKit.color(childTr.gameObject, lightOffColor);
    }

    touched3dParts = null;
}

/// <summary>
/// Runs once per frame as a small state machine: idle waits for a tap on a decoration and selects
/// it; a long press measured by touchingTimeCounter switches touchingType to DecoOf3D; the object
/// then follows the finger and on release is placed on a free cell or returned to where it was.
/// </summary>
public IEnumerator checkingTouchOf3D_IE()
{
    MakeKit.log("DecoKit : Start CheckingTouchOf3D_IE");
    isStopTheCheckingTouchOf3D  = false;
    bool   isTouching        = false;
    Vector3 firstPartsVec3     = new Vector3();
    int   touchIDOf3dParts = 0;
    // It ends as soon as a list drag begins or the stop flag is set.
    while( (touchedItemBase == null) &&  (!isStopTheCheckingTouchOf3D))
    {
        if(touchingType == EventManager.TouchType.None)
         {
            if(!isTouching)
            {
                // A tap is ignored while the lower menu moves or the large text frame is shown.
                if(ScreenTouchChecker.isTouchDown && !isMovingLowerMenu && !getClass.textFrameManager.textFrame_L.activeSelf)
                {
                    Vector2  touchPos   = ScreenTouchChecker.getFirstTouchPosition;
                    int     layerTag  = 10;
                    // Object picking uses layer 10, while movement uses layer 9, so tapping and
                    // following the finger hit different layers.
                    GameObject obj      = ObjectTouchChecker.getObjectFromTouchPosition(touchPos, layerTag);
                    if(obj != null)
                    {
                        MemorizeString subscriptStr = MemorizeString.getSelf(obj);
                        if(subscriptStr.text01 == "Deco")
                        {
                            // A new tap while already selecting only turns off the highlight on
                            // the previous object; otherwise it opens the mode, hides the list and
                            // shows decoSubMenu.
                            if(isChangeAngleMode)
                            {
                                foreach(Transform childTr in touched3dParts.transform)
                                {
                                    FadeKit.stop(childTr.gameObject);
                                    ChangeObjectKit.color(childTr.gameObject, lightOffColor);
                                }
                            }
                            else
                            {
                                isChangeAngleMode = true;
                                getClass.menuManager.playMode = MenuManager.Mode.DraggingItem;
                                StartCoroutine(getClass.menuManager.hide_DecoList_IE());
                                getClass.getHierarchy.decoSubMenu.SetActive(true);
                            }

                            Audio2dPlayerKit.playSE(getClass.audioList.attachSE01);
                            touched3dParts = obj;
                            foreach(Transform childTr in touched3dParts.transform)
                            {
                                FadeKit.LoopColorTo(childTr.gameObject, lightUpColor, 0.5f, 0f, true);
                            }

                            // The starting cell is remembered for the rollback and for moving the
                            // stored record.
                            firstPartsVec3    = touched3dParts.transform.localPosition;
                            // Cancels the field drag so that the press on a decoration does not
                            // also drag the field.
                            getClass.fieldDragPlayer.cancelTheDragging();
                            isTouching        = true;
                            touchIDOf3dParts  = ScreenTouchChecker.getFirstTouchDownID;
                            // The timer decides between a plain selection and the start of a move.
                            getClass.touchingTimeCounter.start(touchIDOf3dParts);
                        }
                    }
                }
            }
            else
            {
                // Completion means the press was held long enough, so the object jumps to the
                // finger and dragging begins.
                if(getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Completion)
                {
                    touchingType    = EventManager.TouchType.DecoOf3D;
                    isTouching    = false;
                    Audio2dPlayerKit.playSE(getClass.audioList.touchSE01);
                    Vector2 screenPos       = ScreenTouchChecker.getTouchPositionFromID(touchIDOf3dParts);
                    Vector3 hitPoint          = ObjectTouchChecker.getHitPointFromTouchPosition(screenPos, 9);
                    touched3dParts.transform.position = hitPoint;
                }
                else if(getClass.touchingTimeCounter.nowStatus == TouchingTimeCounter.Status.Standby)
                {
                    // Standby ends the wait without moving anything, and the object stays
                    // selected.
                    isTouching  = false;
                }
            }
        }
        else if(touchingType == EventManager.TouchType.DecoOf3D)
        {
            // While DecoOf3D is active, touchingType is not None, so the list and decoSubMenu
            // handlers are refused until this drag ends.
            if( ScreenTouchChecker.isDragging(touchIDOf3dParts) )
            {
                Vector2 screenPos       = ScreenTouchChecker.getTouchPositionFromID(touchIDOf3dParts);
                Vector3 hitPoint          = ObjectTouchChecker.getHitPointFromTouchPosition(screenPos, 9);
                touched3dParts.transform.position = hitPoint;
            }
            else
            {
                // Same rounding and bounds rule as a drop from the list, e.g. a release at (5.4,
                // _, 0.6) gives cell (5, 1).
                touchingType                  = EventManager.TouchType.None;
                Vector3   posInField = touched3dParts.transform.localPosition;
                int     x     = (int) System.Math.Round( posInField.x );
                int     z     = (int) System.Math.Round( posInField.z );
                Vector3   roundPosInField = new Vector3( x, 0, z );
                string posStr      = ChangeKit.toString(roundPosInField);
                bool   putDeco       = false;
                // On failure (out of bounds or occupied) the ng sound plays and the object goes
                // back to firstPartsVec3.
                if( (x <= storeData.storeSize_x) && (z <= storeData.storeSize_z) && (x >= 1) && (z >= 1) )
                {
                    if(!getClass.eventManager.isThere3dParts(posStr)){putDeco = true;}
                }

                if(putDeco)
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.putSE01);
                    if(!getClass.eventManager.isRenewStoreData){getClass.eventManager.isRenewStoreData = true;}
                    // Updates the record, frees the old cell and marks the new one, so the stored
                    // data and the occupancy table stay consistent.
                    changeDecoDataOfStoreData(firstPartsVec3, roundPosInField);
                    getClass.eventManager.removeDataOf3dPartsInField(firstPartsVec3);
                    getClass.eventManager.setDataOf3dPartsInField(posStr, "Deco");
                    touched3dParts.transform.localPosition = roundPosInField;
                }
                else
                {
                    Audio2dPlayerKit.playSE(getClass.audioList.ngSE01);
                    touched3dParts.transform.localPosition = firstPartsVec3;
                }
            }
        }

        yield return null;
    }
    MakeKit.log("DecoKit : End CheckingTouchOf3D_IE");
}

/// <summary>
/// Follows the finger for a drag from the list and hands over to touchUpItemFromList exactly once,
/// on the first frame the touch has ended.
/// </summary>
private IEnumerator checkingTouchUpOfDrag_IE()
{
    MakeKit.log("DecoKit : Start CheckingTouchUpOfDrag_IE");
    bool   isDragging = true;
    while(isDragging)
    {
        if( !ScreenTouchChecker.isDragging(touchingID) )
        {
            isDragging = false;
            touchUpItemFromList();
        }
        else
        {
            Vector2 screenPos       = ScreenTouchChecker.getTouchPositionFromID(touchingID);
            Vector3 hitPoint          = ObjectTouchChecker.getHitPointFromTouchPosition(screenPos, 9);
            touched3dParts.transform.position = hitPoint;
        }

        yield return null;
    }
    MakeKit.log("DecoKit : End CheckingTouchUpOfDrag_IE");
}

/// <summary>
/// With inertia off for one frame, ScrollRect sets its velocity to zero when not being dragged,
/// which stops any coasting; inertia is then restored and the list and bar are disabled.
/// </summary>
private IEnumerator OFF_TheScrollRect_IE()
{
    ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Deco.GetComponent<ScrollRect>();
    Scrollbar sb  = getClass.getHierarchy.decoListScrollbar.GetComponent<Scrollbar>();
    sr.inertia    = false;
    // The one-frame wait is what lets ScrollRect's LateUpdate clear the velocity before inertia is
    // switched back on.
    yield return null;
    sr.inertia    = true;
    sr.enabled    = false;
    sb.enabled    = false;
}
/// <summary>
/// Counterpart of OFF_TheScrollRect_IE; inertia is already back on, so only the enabled flags
/// change.
/// </summary>
private void ON_TheScrollRect()
{
    ScrollRect sr = getClass.getHierarchy.infiniteScrollPanel_Deco.GetComponent<ScrollRect>();
    Scrollbar sb  = getClass.getHierarchy.decoListScrollbar.GetComponent<Scrollbar>();
    sr.enabled    = true;
    sb.enabled    = true;   
}


/// <summary>
/// Rebuilds the field from sd by spawning one object per record at its cell and angle, with the
/// same tags as a drop from the list, so the objects can be picked and removed afterwards.
/// </summary>
public void buildToField(StoreData sd)
{
    // Destroy takes effect at the end of the frame, so the old children are still there during
    // this call alongside the new ones.
    foreach(Transform childTransform in ObjectsForAttachParts.transform){GameObject.Destroy(childTransform.gameObject);}
    if(itemList.Count > 0){itemList.Clear();}
    storeData = sd;
    // Stock is loaded before the loop so that each placed record can be deducted from it.
    if(playingMode == PlayMode.StoreEdit){stockDict = UserData.decoStockDict;}

    List<DecoData> decoList = storeData.decoList;
    for(int N = 0; N < decoList.Count; N++)
    {
        DecoData data = decoList[N];
        string typeName = data.type.ToString();
        Vector3 pos = new Vector3( data.x, 0, data.z );
        GameObject prehub = GetResourcesKit.makePrehabContents("_Deco", typeName, ObjectsForAttachParts, false);

        string resourcesName = typeName.Substring(0, 1);
        prehub.transform.localPosition = pos;
        prehub.transform.localEulerAngleSet_y(data.angle);
        MemorizeString subscriptStr = MemorizeString.getSelf(prehub);
        subscriptStr.text01 = "Deco";
        subscriptStr.text02 = resourcesName;
        subscriptStr.text03 = data.type.ToString();

        itemList.Add(prehub);
        if(playingMode == PlayMode.StoreEdit)
        {
            // Placed items count against stock, e.g. a stock of 3 with two placed gives 1.
            stockDict[data.type] -= 1;
            getClass.eventManager.setDataOf3dPartsInField(pos, "Deco");
        }
    }
}

/// <summary>
/// In BuildStore mode getClass stays unset, so only buildToField's spawning runs there.
/// </summary>
void Start ()
{
    if(playingMode == PlayMode.StoreEdit)
    {
        getClass = GetClass.self;
    }
    else if(playingMode == PlayMode.BuildStore)
    {

    }
}


}



}
