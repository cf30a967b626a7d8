/*
 * Spawns shop visitors on a timer while the game is Playing and walks them one at a time from a
 * point just outside the hall to the hall. Later it walks them along a table's route to a chair,
 * and back out again. Visitor objects live in visitorDict, keyed by their CharacterData id.
 * outsideVisitorIdList is a first-in-first-out queue of visitors that have spawned but not yet
 * been sent to the hall. waitingAtHallVisitorID holds "none", the sentinel "WaitingToCome", or the
 * id of the visitor at the hall. Each walk step is chained through iTween oncomplete callbacks
 * that name methods of this component by string and pass the visitor id, so renaming those methods
 * breaks the chain.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;//this using is need to use Linq.
using System;
using System.Text;//need to use StringBuilder
using buildStore;
using static buildStore.CharaKit;
using static buildStore.HallKit;
using UnityEngine.UI;
namespace sales
{
public class VisitorManager : MonoBehaviour
{
    GetClass getClass;
    /// <summary>
    /// Every spawned visitor, keyed by its CharacterData id; the entry is removed and the object
    /// destroyed when the visitor leaves through arrivedToOutside_IE.
    /// </summary>
    public Dictionary<string, GameObject> visitorDict = new Dictionary<string, GameObject>();
    /// <summary>
    /// Marker placed at the hall and shown when a free table exists; Update writes the waiting
    /// visitor's id into its MemorizeString text02.
    /// </summary>
    public GameObject balloonOfChair3D;
    /// <summary>
    /// Character types a visitor may wear; Start fills it and drops the type of the first store
    /// character.
    /// </summary>
    List<CharaType> clothesList = new List<CharaType>();
    public List<string> outsideVisitorIdList = new List<string>();
    /// <summary>
    /// Set to "WaitingToCome" as soon as a visitor is sent so Update sends no second one, then to
    /// the real id by changeStateToWaitingAtHoor on arrival.
    /// </summary>
    public string waitingAtHallVisitorID = "none";
    /// <summary>
    /// Set once a free table is found for the hall visitor; while it is true Update skips the table
    /// scan, so the balloon and sound fire only once.
    /// </summary>
    public bool isTouchAcitve_VisitorOfWaitingAtHall;
    /// <summary>
    /// Ids appended when a visitor reaches its chair in moveToNextPointForChairRoute.
    /// </summary>
    public List<string> sitToChairIdList = new List<string>();
    /// <summary>
    /// Forwards to the flag kept in EventManager, so every component reads and writes one shared
    /// value.
    /// </summary>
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
    /// Game state kept in EventManager; Update acts only while it is Playing.
    /// </summary>
    EventManager.GameState nowGameState
    {
        set
        {
            getClass.eventManager.nowGameState = value;
        }
        get
        {
            return getClass.eventManager.nowGameState;
        }
    }
    /// <summary>
    /// Spawn point one unit beyond the hall, set in Start.
    /// </summary>
    Vector3 outsideVec3;
    Vector3 hallVec3;
    /// <summary>
    /// Y rotation given to a new visitor at the spawn point, 180 or 90 depending on which side the
    /// outside point lies.
    /// </summary>
    int firstAngleOfOutsideVisitor;
    
    
    /// <summary>
    /// Shared iTween hash for the walk to the hall; Update overwrites oncompleteparams before each
    /// use, which works because only one visitor walks there until the hall slot changes.
    /// </summary>
    Hashtable toVisitingHash;
    /// <summary>
    /// Completion target of toVisitingHash: stops the walk animation and makes the arriving visitor
    /// the one waiting at the hall, which unblocks the table check in Update.
    /// </summary>
    public void changeStateToWaitingAtHoor(string id)
    {
        GameObject visitor = visitorDict[id];
        CharacterData visitorCD = visitor.GetComponent<CharacterData>();
        visitorCD.animator.SetBool("IsWalk", false);
        visitorCD.nowVisitorState = CharacterData.VisitorState.WaitingAtHoor;
        waitingAtHallVisitorID = id;
    }

    /// <summary>
    /// Walks a visitor along the chosen table's routePointFromHallToChair one point per call,
    /// registering itself again as the iTween oncomplete with the id as parameter.
    /// nextIndexOfRouteList must be at least 1 on entry, since the previous point is read at index
    /// minus one. With a three-point route and index 1, the visitor moves to point 1 and the index
    /// becomes 2. It then moves to point 2 and the index becomes 3. Since 3 equals Count, the
    /// visitor sits.
    /// </summary>
    public void moveToNextPointForChairRoute(string id)
    {
        GameObject visitor = visitorDict [id];
        CharacterData visitorCD = visitor.GetComponent<CharacterData> ();
        TableSetManager.TableData goalTableData = getClass.tableSetManager.activeTableList [visitorCD.targetIndexOfTableDataList];
        // Route finished: switch to the sitting animation, face the chair angle and record the id.
        if (visitorCD.nextIndexOfRouteList == goalTableData.routePointFromHallToChair.Count) {
			Audio2dPlayerKit.playSE(getClass.audioList.sitVisitorSE01);
            visitorCD.animator.SetBool ("IsWalk", false);
            visitorCD.animator.SetBool ("IsSit", true);
            visitorCD.nowVisitorState = CharacterData.VisitorState.WaitingAtChair;
            visitorCD.delayCount = 1;
            visitor.transform.localEulerAngleSet_y (goalTableData.chairAngle);
            sitToChairIdList.Add (id);
        } else {
            StoreRouteMaker.Point nextPoint = goalTableData.routePointFromHallToChair [visitorCD.nextIndexOfRouteList];
            StoreRouteMaker.Point nowPoint = goalTableData.routePointFromHallToChair [visitorCD.nextIndexOfRouteList - 1];
            // The rotation hash is given 0.2 and the move 1, so each turn ends early in its step.
            int nextAngle = CharacterData.getNextAngle (nowPoint, nextPoint);
            iTween.RotateTo (visitor, iTweenSupporter.timeHashY (nextAngle, true, 0.2f, 0f, iTween.EaseType.linear));
            Hashtable toNextHash = iTweenSupporter.timeHashXYZ (nextPoint.x, 0f, nextPoint.z, true, 1f, 0f, iTween.EaseType.linear);
            toNextHash ["oncomplete"] = "moveToNextPointForChairRoute";
            toNextHash ["oncompletetarget"] = this.gameObject;
            toNextHash ["oncompleteparams"] = id;
            iTween.MoveTo (visitor, toNextHash);
            // Advanced after the move is scheduled, so the next callback reads the following
            // point.
            visitorCD.nextIndexOfRouteList++;
        }
    }
    /// <summary>
    /// Same callback chain as the chair route, run backwards: the index falls by one per step and
    /// the previous point is read at index plus one. With index 1 on a three-point route, the
    /// visitor moves from point 2 to point 1 and the index becomes 0. It then moves from point 1 to
    /// point 0 and the index becomes -1. The -1 case turns the visitor from the hall toward the
    /// outside point and hands over to arrivedToOutside_IE, which ends the chain.
    /// </summary>
    public void moveToNextPointForOutsideRoute(string id)
    {
        GameObject visitor = visitorDict [id];
        CharacterData visitorCD = visitor.GetComponent<CharacterData> ();
        // Looked up even in the -1 case, so targetIndexOfTableDataList must still index into
        // activeTableList.
        TableSetManager.TableData goalTableData = getClass.tableSetManager.activeTableList [visitorCD.targetIndexOfTableDataList];
        if (visitorCD.nextIndexOfRouteList == -1) {
            StoreRouteMaker.Point nowPoint = StoreRouteMaker.makePoint (hallVec3);
            StoreRouteMaker.Point nextPoint = StoreRouteMaker.makePoint (outsideVec3);
            int nextAngle = CharacterData.getNextAngle (nowPoint, nextPoint);
            iTween.RotateTo (visitor, iTweenSupporter.timeHashY (nextAngle, true, 0.2f, 0f, iTween.EaseType.linear));
            StartCoroutine (arrivedToOutside_IE (visitor, visitorCD, id));
        } else {
            StoreRouteMaker.Point nextPoint = goalTableData.routePointFromHallToChair [visitorCD.nextIndexOfRouteList];
            StoreRouteMaker.Point nowPoint = goalTableData.routePointFromHallToChair [visitorCD.nextIndexOfRouteList + 1];
            int nextAngle = CharacterData.getNextAngle (nowPoint, nextPoint);
            iTween.RotateTo (visitor, iTweenSupporter.timeHashY (nextAngle, true, 0.2f, 0f, iTween.EaseType.linear));
            Hashtable toNextHash = iTweenSupporter.timeHashXYZ (nextPoint.x, 0f, nextPoint.z, true, 1f, 0f, iTween.EaseType.linear);
            toNextHash ["oncomplete"] = "moveToNextPointForOutsideRoute";
            toNextHash ["oncompletetarget"] = this.gameObject;
            toNextHash ["oncompleteparams"] = id;
            iTween.MoveTo (visitor, toNextHash);
            visitorCD.nextIndexOfRouteList--;
        }
    }
    
    /// <summary>
    /// Final leg: moves the visitor to outsideVec3 and fades its mesh to zero. After 1.05 s it
    /// removes and destroys the visitor and counts it as ended.
    /// </summary>
    IEnumerator arrivedToOutside_IE(GameObject visitor, CharacterData visitorCD, string id)
    {
        iTween.MoveTo (visitor, iTweenSupporter.timeHashXYZ (outsideVec3.x, 0f, outsideVec3.z, true, 1f, 0f, iTween.EaseType.linear));
        FadeKit.AlphaTo (visitorCD.meshObject, 0f, 0.5f, 0.5f, false);
        // Slightly longer than the 1 given to the move, so Destroy follows the tween.
        yield return new WaitForSeconds (1.05f);
        visitorDict.Remove (id);
        Destroy (visitor);
        getClass.eventManager.endedVisitorNumber++;
        getClass.eventManager.upDateVisitorTextOfSubArea ();
        // The quest succeeds when the number of ended visitors reaches the quest's visitor count,
        // checked only while Playing; with visitors 10, the tenth departure starts endGame_IE.
        if (getClass.eventManager.nowGameState == EventManager.GameState.Playing && QuestKit.memorizeQuestData.visitors <= getClass.eventManager.endedVisitorNumber) {
            getClass.eventManager.isSuccessQuest = true;
            StartCoroutine (getClass.eventManager.endGame_IE ());
        }
        yield break;
    }

    // Use this for initialization
    void Start()
    {
        getClass = GetClass.self;
        delayTimeOfMakeVisitor = 5f;
        // Each key of hallDict is parsed as a position; with several entries, the last one
        // enumerated is kept.
        foreach (KeyValuePair<string, HallType> kvp in getClass.storeData.hallDict) {
            hallVec3 = ChangeKit.parseToVector3 (kvp.Key);
        }

        balloonOfChair3D = GetResourcesKit.makePrehabContents ("BalloonOfChair", getClass.getHierarchy.storeObjectPack, true);
        balloonOfChair3D.transform.localPosition = new Vector3 (hallVec3.x, 0f, hallVec3.z);
        balloonOfChair3D.SetActive (false);

        // A hall past storeSize_x - 0.5 gets its outside point one unit further along x, otherwise
        // one unit along z. Example: storeSize_x 6 and hall x 5.7 gives outside (6.7, 0, hall z)
        // and angle 180.
        if (hallVec3.x > getClass.storeData.storeSize_x - 0.5f) {
            firstAngleOfOutsideVisitor = 180;
            outsideVec3 = new Vector3 (hallVec3.x + 1f, 0f, hallVec3.z);
        } else {
            firstAngleOfOutsideVisitor = 90;
            outsideVec3 = new Vector3 (hallVec3.x, 0f, hallVec3.z + 1f);
        }
        // Built once: a move to the hall whose completion calls changeStateToWaitingAtHoor.
        toVisitingHash = iTweenSupporter.timeHashXYZ (hallVec3.x, hallVec3.y, hallVec3.z, true, 2f, 0f, iTween.EaseType.linear);
        toVisitingHash ["oncomplete"] = "changeStateToWaitingAtHoor";
        toVisitingHash ["oncompletetarget"] = this.gameObject;

        clothesList.Add (CharaType._01_Jackie_02_Pants);
        clothesList.Add (CharaType._01_Jackie_04_Pajamas);
        clothesList.Add (CharaType._01_Jackie_05_Cook);
        clothesList.Add (CharaType._01_Jackie_06_Skirt);
        clothesList.Add (CharaType._01_Jackie_07_Pants);
        clothesList.Add (CharaType._01_Jackie_08_Pants);
        clothesList.Add (CharaType._01_Jackie_09_Marine);
        clothesList.Add (CharaType._01_Jackie_10_Skirt);
        clothesList.Add (CharaType._01_Jackie_11_Apron);
        clothesList.Add (CharaType._01_Jackie_12_Skirt);
        clothesList.Add (CharaType._01_Jackie_13_Skirt);
        clothesList.Add (CharaType._01_Jackie_15_Skirt);
        clothesList.Add (CharaType._01_Jackie_16_Skirt);
        clothesList.Add (CharaType._01_Jackie_17_Skirt);

        //set up proctection at same visitor kind.
        CharaData selectedCharaData = getClass.storeData.charaList [0];
        CharaType selectedCharaType = selectedCharaData.type;
        //this is check type of character for select same of visitor.
        int removeNum = -1;
        // charaList needs at least one entry; only the first clothes entry matching its type is
        // removed, and if none matches the list stays whole.
        for (int i = 0, max = clothesList.Count; i < max; i++) {
            CharaType itemType = clothesList [i];
            if (selectedCharaType == itemType) {
                removeNum = i;
                break;
            }
        }
        if (removeNum != -1) {
            clothesList.RemoveAt (removeNum);
        }
    }
    /// <summary>
    /// Countdown to the next spawn; Start sets it to 5, so the first visitor appears about 5 s into
    /// Playing, and later resets use the quest's delayOfMakeVisitor.
    /// </summary>
    float delayTimeOfMakeVisitor;
    

        // Update is called once per frame
    void Update()
    {
        // Each frame while Playing: spawn on the countdown, send the oldest queued visitor when
        // the hall is free, and show the balloon when a table is free.
        if (nowGameState == EventManager.GameState.Playing) {
            //check about remain to make visitor on this stage.
            if (getClass.eventManager.restVisitorNumber > 0) {
                //make visitor.
                if (delayTimeOfMakeVisitor < 0) {
                    // Fires once the countdown drops below zero, so the real gap is the quest
                    // delay plus up to one frame.
                    delayTimeOfMakeVisitor = QuestKit.memorizeQuestData.delayOfMakeVisitor;
                    getClass.eventManager.restVisitorNumber--;
                    // Random.Range with ints excludes the upper bound, so every index of
                    // clothesList can be picked; the prefab name is the enum name.
                    int randomNum = UnityEngine.Random.Range (0, clothesList.Count);
                    string prefabName = clothesList [randomNum].ToString ();
                    GameObject newVisitor = GetResourcesKit.makePrehabContents ("_Chara", prefabName, getClass.charaKit.ObjectsForAttachParts, false);
                    newVisitor.transform.localPosition = outsideVec3;
                    newVisitor.transform.localEulerAngleSet_y (firstAngleOfOutsideVisitor);
                    //before this visitor setup switch off once. because if only setup awake function, will be can't send message.
                    newVisitor.SetActive (false);
                    CharacterData newVisitor_totalScript = newVisitor.GetComponent<CharacterData> ();
                    newVisitor_totalScript.setUp (CharacterData.PlayMode.Visitor);
                    // Alpha set to 0 first so the fade to 1 starts from invisible.
                    ChangeObjectKit.alpha(newVisitor_totalScript.meshObject, 0f);
                    FadeKit.AlphaTo (newVisitor_totalScript.meshObject, 1f, 1f, 0f, false);
                    //this flame set to only same visitor.
                    MemorizeString newVisitorMS = MemorizeString.getSelf (newVisitor);
                    newVisitorMS.text01 = "Visitor";
                    newVisitorMS.text02 = newVisitor_totalScript.id;
                    // Dictionary and queue both use the id from setUp; a repeated id would
                    // overwrite the dictionary entry.
                    visitorDict [newVisitor_totalScript.id] = newVisitor;
                    outsideVisitorIdList.Add (newVisitor_totalScript.id);
                } else {
                    delayTimeOfMakeVisitor -= Time.deltaTime;
                }
            }
            // Visitors leave the queue in spawn order, and the sentinel set below blocks further
            // sends until the arrival callback replaces it.
            if (outsideVisitorIdList.Count > 0 && waitingAtHallVisitorID == "none") {
                //call visitor come to hall.
                string goVisitorID = outsideVisitorIdList [0];
                GameObject goVisitor = visitorDict [goVisitorID];
                goVisitor.SetActive (true);
                toVisitingHash ["oncompleteparams"] = goVisitorID;
                CharacterData goVisitorCD = goVisitor.GetComponent<CharacterData> ();
                goVisitorCD.animator.SetBool ("IsWalk", true);
                iTween.MoveTo (goVisitor, toVisitingHash);
                waitingAtHallVisitorID = "WaitingToCome";
                outsideVisitorIdList.RemoveAt (0);
                //play came sound.
                Audio2dPlayerKit.playSE (getClass.audioList.cameVisitorSE01);
            }
            //check visitor who waiting at hall.
            if (waitingAtHallVisitorID != "none" && waitingAtHallVisitorID != "WaitingToCome" && !isTouchAcitve_VisitorOfWaitingAtHall) {
                // Takes the first table with no visitor and no blank dish; break stops after that
                // match.
                for (int i = 0, max = getClass.tableSetManager.activeTableList.Count; i < max; i++) {
                    TableSetManager.TableData tableSetedData = getClass.tableSetManager.activeTableList [i];
                    if (tableSetedData.visitorId == "none" && tableSetedData.isThereBlankDish == false) {
                        isTouchAcitve_VisitorOfWaitingAtHall = true;
                        balloonOfChair3D.SetActive (true);
                        MemorizeString balloonMS = MemorizeString.getSelf (MemorizeGameObject.getObject (balloonOfChair3D));
                        balloonMS.text02 = waitingAtHallVisitorID;
                        //auido play.
                        Audio2dPlayerKit.playSE (getClass.audioList.visitorThinkSE02);
                        break;
                    }
                }
            }
        }
    }
}//VisitorManager
}//namespace sales
