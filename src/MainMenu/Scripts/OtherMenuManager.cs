/*
 * Runs the Other menu opened from the main screen: display_Menu_IE swaps the main menu pack and
 * sub-area frame for menuPack, and hide_Menu_IE reverses that. Its buttons share EventManager's
 * main screen flag through forwarding properties. They respond only while that flag is true, and
 * the open and close paths set it back to true when their swap ends.
 */
using UnityEngine;
using System.Collections;

namespace mainmenu {//Change Point
public class OtherMenuManager : MonoBehaviour
{
    private GetClass getClass;
    public GameObject menuPack;
    private bool isTouchActive_MainScreen { get { return getClass.eventManager.isTouchActive_MainScreen; } set { getClass.eventManager.isTouchActive_MainScreen = value; } }
    private bool isTouchActive_TextFrame { get { return getClass.eventManager.isTouchActive_TextFrame; } set { getClass.eventManager.isTouchActive_TextFrame = value; } }

    //-----------------------------
    // Public IEnumerator
    //-----------------------------
    public IEnumerator display_Menu_IE () {
        getClass.getHierarchy.mainMenuPack.SetActive ( false );
        getClass.subAreaManager.hide_Frame();
        // The flag is set true only after the 0.2 second gap and the swap, so taps during the
        // change are ignored.
        yield return new WaitForSeconds ( 0.2f );
        menuPack.SetActive ( true );
        isTouchActive_MainScreen = true;
    }

    public IEnumerator hide_Menu_IE () {
        menuPack.SetActive ( false );
        getClass.subAreaManager.display_Frame();
        yield return new WaitForSeconds ( 0.2f );
        getClass.getHierarchy.mainMenuPack.SetActive ( true );
        isTouchActive_MainScreen = true;
    }

    //-----------------------------
    // Public Method
    //-----------------------------
    public void touchDown_BonusPage () {  if ( isTouchActive_MainScreen ) {
        isTouchActive_MainScreen = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        // The purchase scene change comes from EventManager, so it uses the same delay and fade
        // sequence as the other scene changes.
        StartCoroutine ( getClass.eventManager.changeSceneToPurchase_IE() );
    }}

    public void touchDown_Copyright () {  if ( isTouchActive_MainScreen ) {
        isTouchActive_MainScreen = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        StartCoroutine ( getClass.textFrameManager.display_AnyPackWithFrame_IE ( getClass.textFrameManager.copyrightPack ) );
    }}

    public void touchDown_OfficialBlog () { if ( isTouchActive_MainScreen ) {
        // Link buttons open a page without clearing the flag, so the other menu buttons keep
        // working.
        Application.OpenURL ( "http://devblog.example/" );
    }}

    public void touchDown_OtherBearsApps () {  if ( isTouchActive_MainScreen ) {
        // iOS gets one link, Android and the editor share another, and any other platform opens
        // nothing.
        if ( BodyInformation.isPlaying_iOS ) {
            Application.OpenURL ( "http://publisher-ios.example/click/?clid=YOUR_CLID&cpid=YOUR_CPID&gpccid=YOUR_GPCCID&guid=on" );
        }
        else if ( BodyInformation.isPlaying_Android || BodyInformation.isPlaying_EditorMode ) {
            Application.OpenURL ( "http://publisher-android.example/app_list.php?pkgname=com.example.publisher.default_a" );
        }
    }}

    public void touchDown_DallaLinProject () {  if ( isTouchActive_MainScreen ) {
        Application.OpenURL ( "http://devblog.example/?eid=62" );
    }}

    public void touchDown_BACK () {  if ( isTouchActive_MainScreen ) {
        isTouchActive_MainScreen = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );
        StartCoroutine ( hide_Menu_IE() );
    }}

    //-----------------------------
    // MonoBehaviour Methods
    //-----------------------------
    void Start () {
        getClass = GetClass.self;
    }
}
}//Change Point
