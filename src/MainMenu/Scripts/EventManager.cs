/*
 * Drives the main menu scene: on Start it runs a startup coroutine that picks at most one opening
 * event, and it handles the main menu button taps that lead to other scenes. Startup shows the
 * welcome guide on first play. Otherwise it refreshes ranking data when due, then shows either the
 * login bonus or one prompt window chosen by priority. The public isTouchActive_ flags are shared
 * state: LoginBonusManager and OtherMenuManager read and write them through their own properties.
 * Each tap handler clears its flag before starting a transition, so repeated taps do nothing.
 * Collaborators are reached through GetClass.self, which must be set before Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using System.Collections.Generic;


//-----------------------------------
// Main
//-----------------------------------
namespace mainmenu {//Change Point
public class EventManager : MonoBehaviour
{
    //-----------------------------------
    // Public
    //-----------------------------------
    public bool isTouchActive_MainScreen;
    /// <summary>
    /// Set by LoginBonusManager once its stamp animation ends, and checked there by
    /// touchDown_Screen before it hides the bonus.
    /// </summary>
    public bool isTouchActive_TextFrame;
    /// <summary>
    /// Each ...Only flag lets just its own button through while the general main screen flag is
    /// off; the matching handler clears both.
    /// </summary>
    public bool isTouchActive_OpenUpOnly;
    public bool isTouchActive_ShoppingOnly;
    public bool isTouchActive_FishingOnly;
    public bool isTouchActive_RemodelingOnly;
    public bool isTouchActive_GoingOutOnly;
    private GetClass getClass;

    /// <summary>
    /// Read from the static instance on each access rather than stored, so it reflects whatever
    /// instance is current at call time.
    /// </summary>
    private GoogleMobileAdsManager gmaMng { get { return GoogleMobileAdsManager.self; } }

    //-----------------------------------
    // Private IEnumerator
    //-----------------------------------
    private IEnumerator display_UpDateingRankingScreen_IE () {
        getClass.loadingScreenPlayer.display_UpDateRankingScreen();
        while ( NCMB_Kit.isRunning ) yield return new WaitForSeconds (0.5f);
        getClass.loadingScreenPlayer.hide_Screen();
    }

    //-----------------------------------
    // Public MainScreen
    //-----------------------------------
    public void touchDown_ML_OpenUp () {  if ( isTouchActive_MainScreen || isTouchActive_OpenUpOnly ) {
        // Both flags are cleared before the transition, so a second tap during the 0.2 second
        // delay or the fade cannot start another scene change.
        isTouchActive_MainScreen = false;
        isTouchActive_OpenUpOnly = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        StartCoroutine ( changeSceneToOpenUp_IE() );
    }}

    public void touchDown_ML_Shopping () {  if ( isTouchActive_MainScreen || isTouchActive_ShoppingOnly ) {
        isTouchActive_MainScreen = false;
        isTouchActive_ShoppingOnly = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        StartCoroutine ( changeSceneToShopping_IE() );
    }}

    public void touchDown_ML_Fishing () {  if ( isTouchActive_MainScreen || isTouchActive_FishingOnly ) {
        isTouchActive_MainScreen = false;
        isTouchActive_FishingOnly = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        StartCoroutine ( changeSceneToFishing_IE() );
    }}

    public void touchDown_ML_Remodeling () {  if ( isTouchActive_MainScreen || isTouchActive_RemodelingOnly ) {
        isTouchActive_MainScreen = false;
        isTouchActive_RemodelingOnly = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        // The remodeling button leads to SceneName.norvanix through changeSceneToNORVANIX_IE.
        StartCoroutine ( changeSceneToNORVANIX_IE() );
    }}

    public void touchDown_ML_GoingOut () {  if ( isTouchActive_MainScreen || isTouchActive_GoingOutOnly ) {
        isTouchActive_MainScreen = false;
        isTouchActive_GoingOutOnly = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        StartCoroutine ( changeSceneToGoingOut_IE() );
    }}

    public void touchDown_MM_Other () { if ( isTouchActive_MainScreen ) {
        isTouchActive_MainScreen = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        // The flag stays off until display_Menu_IE has swapped in the menu and sets it back to
        // true, so the menu buttons, which test the same flag, respond only after the swap.
        StartCoroutine ( getClass.otherMenuManager.display_Menu_IE() );
    }}

    //-----------------------------------
    // Public IEnumerator
    //-----------------------------------
    public IEnumerator changeSceneToTitle_IE () {
        // Waits 0.2 seconds after the tap sound effect the caller started, then fades the BGM out
        // and begins the scene fade.
        yield return new WaitForSeconds ( 0.2f );
        Audio2dPlayerKit.fadeOutBGM ( 0.4f , 0f );
        SceneFadeChanger.start ( SceneName.title , 0.5f , 0.5f );
    }

    private IEnumerator changeSceneToOpenUp_IE () {
        yield return new WaitForSeconds ( 0.2f );
        // Unlike the other transitions, this one leaves the BGM playing.
        SceneFadeChanger.start ( SceneName.openUp , 0.5f , 0.5f );
    }

    private IEnumerator changeSceneToShopping_IE () {
        yield return new WaitForSeconds ( 0.2f );
        Audio2dPlayerKit.fadeOutBGM ( 0.4f , 0f );
        // Uses a literal scene name instead of a SceneName constant, so it must match the scene
        // name exactly.
        SceneFadeChanger.start ( "Shopping" , 0.5f , 0.5f );
    }

    private IEnumerator changeSceneToFishing_IE () {
        yield return new WaitForSeconds ( 0.2f );
        Audio2dPlayerKit.fadeOutBGM ( 0.4f , 0f );
        SceneFadeChanger.start ( SceneName.fishing , 0.5f , 0.5f );
    }

    private IEnumerator changeSceneToNORVANIX_IE () {
        yield return new WaitForSeconds ( 0.2f );
        Audio2dPlayerKit.fadeOutBGM ( 0.4f , 0f );
        // The BGM request is handed to SceneFadeChanger before start is called for the norvanix
        // scene.
        SceneFadeChanger.playBGM_AfterDisplay ( "ShoppingBGM_Dova_SampleArtist" , 0.6f , 1f );
        SceneFadeChanger.start ( SceneName.norvanix , 0.5f , 0.5f );
    }

    public IEnumerator changeSceneToGoingOut_IE () {
        yield return new WaitForSeconds ( 0.2f );
        Audio2dPlayerKit.fadeOutBGM ( 0.4f , 0f );
        SceneFadeChanger.start ( SceneName.goingOut , 0.5f , 0.5f );
    }

    public IEnumerator changeSceneToPurchase_IE () {
        yield return new WaitForSeconds ( 0.2f );
        Audio2dPlayerKit.fadeOutBGM ( 0.4f , 0f );
        SceneFadeChanger.start ( SceneName.purchase , 0.5f , 0.5f );
    }

    private IEnumerator startUpScene_IE () {
        //StartUp
        MakeKit.log ("EventManager : Startup processing ...");
        yield return new WaitForSeconds ( 0.5f );

        //Show welcome guide
        if ( UserData.isFirstPlay_ThisGame ( false ) ) {
            MakeKit.log ("EventManager : Show welcome guide.");
            StartCoroutine ( getClass.textFrameManager.display_AnyPackWithFrame_IE ( getClass.textFrameManager.fg_WelcomePack ) );
        }
        else {

            //Start update ranking date
            if ( UserData.isHaveID_OfNCMB && CheckKit.isNetWork_Online ) {
                MakeKit.log ("EventManager : Start update ranking date.");
                if ( CheckKit.isOldTimeThanNow ( UserData.lastLoadTimeOfRanking.AddHours ( 1.0f ) ) ) {
                    getClass.loadingScreenPlayer.display_UpDateRankingScreen();
                    NCMB_Kit.updateRankingData();
                    while ( NCMB_Kit.isRunning ) yield return new WaitForSeconds ( 0.5f );
                    getClass.loadingScreenPlayer.hide_Screen();
                    // The ranking text is refreshed only after the update loop ends.
                    getClass.subAreaManager.upDateTextOfRanking();
                }
            }

            //Start login bonus
            if ( UserData.isFirstPlay_ToDay ) {
                MakeKit.log ("EventManager : Start login bonus");
                if ( ! UserData.isBadLogin ) {
                    // Starts the bonus coroutine without waiting for it; that coroutine enables
                    // text frame touch at its end, so the main screen flag is not set here.
                    UserData.upDateLoginDay();
                    StartCoroutine ( getClass.loginBonusManager.display_LoginBonus_IE() );
                    // Without an NCMB ID, the going-out prompt is queued for a later startup that
                    // takes the prompt branch.
                    if ( ! UserData.isHaveID_OfNCMB ) UserData.isNoticeOfGoingOut = true;
                    List<string> _list = new List<string> {};
                    // Today's list of visited friend shops is replaced by a new empty list at the
                    // first play of each day.
                    UserData.recordListOfGoFriendsShopOnToday = _list;
                }
                else {
                    MakeKit.log ("EventManager : BAD LOGIN.");
                    // A bad login grants nothing and only unlocks the main screen.
                    isTouchActive_MainScreen = true;
                }
            }

            //Show text frame
            else {
                bool _isActive = false;

                //Check Ads Bonus
                MakeKit.log ("EventManager : Check ads bonus chance.");
                // The ads bonus prompt is due when at least one of the three purchase bonuses has
                // time left of zero or less, and 30 minutes have passed since the last notice.
                // Example: a notice 20 minutes ago gives 10 minutes left, so it is not due; a
                // notice 45 minutes ago gives -15, so it is due. The int cast truncates toward
                // zero, so 30 seconds left becomes 0 and already counts as due.
                TimeSpan _span = new TimeSpan ( 0 , 30 , 0 );
                DateTime _old = UserData.timeOfTheLastNotifiedOfChanceBonus;
                DateTime _next = ( _old + _span );
                TimeSpan _left = ( _next - DateTime.Now );
                int _timeLeft = (int) _left.TotalMinutes;
                if ( UserData.getTimeLeftPurchaseDiamondBonus <= 0 || UserData.getTimeLeftPurchaseGoldMedalBonus <= 0 || UserData.getTimeLeftPurchaseTicketBonus <= 0 ) {
                    if ( _timeLeft <= 0 ) _isActive = true;
                }
                MakeKit.log ("EventManager : Ads bonus display judgment is " + _isActive.ToString());

                // Only one prompt is shown per startup, in this priority: ads bonus, going out,
                // invitation, review.
                if ( _isActive ) {
                    MakeKit.log ("EventManager : Show window for asking of ads bonus.");
                    StartCoroutine ( getClass.textFrameManager.display_AnyPackWithFrame_IE ( getClass.textFrameManager.chanceBonusPack ) );
                }

                else if ( UserData.isNoticeOfGoingOut ) {
                    MakeKit.log ("EventManager : Show window for asking of going out.");
                    // The going-out and invitation flags are cleared before their windows open, so
                    // each is shown once per setting.
                    UserData.isNoticeOfGoingOut = false;
                    StartCoroutine ( getClass.textFrameManager.display_AnyPackWithFrame_IE ( getClass.textFrameManager.letGoingOutPack ) );
                }

                else if ( UserData.isNoticeOfInvitation ) {
                    MakeKit.log ("EventManager : Show window for asking of invitation.");
                    UserData.isNoticeOfInvitation = false;
                    StartCoroutine ( getClass.textFrameManager.display_AnyPackWithFrame_IE ( getClass.textFrameManager.invitationPack ) );
                }

                else if ( UserData.isNoticeOfReview ) {
                    MakeKit.log ("EventManager : Show window for asking of review.");
                    StartCoroutine ( getClass.textFrameManager.display_AnyPackWithFrame_IE ( getClass.textFrameManager.askReviewPack ) );
                }

                else {
                    MakeKit.log ("EventManager : Start process for ending.");
                    // When no prompt applies, a full-screen ad is requested and the main screen
                    // unlocks; in every prompt branch the flag is left off here.
                    gmaMng.display_FullScreen_Inst ( false ); //Startup Frame
                    isTouchActive_MainScreen = true;
                }
            }
        }
        MakeKit.log ("EventManager : Finish the startup process.");
       }


    //-----------------------------------
    // MonoBehaviour Methods
    //-----------------------------------
    void Start () {
        // GetClass.self is set in GetClass.Awake, which Unity runs before any Start in the loaded
        // scene, so getClass is ready when the startup coroutine uses it after its delay.
        getClass = GetClass.self;
        StartCoroutine ( startUpScene_IE() );
    }
}

}//Change Point
