/*
 * Plays the daily login bonus card: display_LoginBonus_IE advances the stored bonus day, shows
 * stamps for earlier days, animates today's stamp, then unlocks the screen tap. touchDown_Screen,
 * accepted only after that, hides the card and hands over to the text frame that shows the
 * received item. Touch state lives in EventManager's shared flags, which are read and written
 * through the two forwarding properties.
 */
using UnityEngine;
using System.Collections;

namespace mainmenu {//Change Point
public class LoginBonusManager : MonoBehaviour
{
    private GetClass getClass;
    public GameObject sketchBookFrame;
    public GameObject loginBonusPack;
    public GameObject getStamp01;
    public GameObject getStamp02;
    public GameObject getStamp03;
    public GameObject getStamp04;
    public GameObject getStamp05;
    public GameObject getStamp06;
    public GameObject getStamp07;
    public GameObject getStamp08;
    public GameObject getStamp09;
    public GameObject getStamp10;
    public GameObject pleaseTouchDisplayLine;

    /// <summary>
    /// These forward to EventManager's fields rather than keeping a copy, so every manager sees the
    /// same touch state.
    /// </summary>
    private bool isTouchActive_MainScreen { get { return getClass.eventManager.isTouchActive_MainScreen; } set { getClass.eventManager.isTouchActive_MainScreen = value; } }
    private bool isTouchActive_TextFrame { get { return getClass.eventManager.isTouchActive_TextFrame; } set { getClass.eventManager.isTouchActive_TextFrame = value; } }

    //-----------------------------
    // Public IEnumerator
    //-----------------------------
    public IEnumerator display_LoginBonus_IE () {

        getClass.textFrameManager.display_BlackBackPanelOnly();

        sketchBookFrame.SetActive ( true );
        loginBonusPack.SetActive ( true );
        sketchBookFrame.GetComponent<RectTransform>().localScale = new Vector3 ( 0.5f , 0.5f , 1.0f );
        Audio2dPlayerKit.playSE ( getClass.audioList.noteSE01 );

        // The day index cycles through 1 to 10 and is saved before any animation: stored 3 becomes
        // 4, stored 10 becomes 1, and a stored 0 becomes 1.
        int getIndex = UserData.nowLoginBonusIndex + 1;
        if ( getIndex > 10 ) getIndex = getIndex - 10;
        UserData.nowLoginBonusIndex = getIndex;

        // Stamps for days before today appear at once without animation; for day 4, stamps 1 to 3
        // are shown, and for day 1 none are.
        if ( getIndex > 1 ) getStamp01.SetActive ( true );
        if ( getIndex > 2 ) getStamp02.SetActive ( true );
        if ( getIndex > 3 ) getStamp03.SetActive ( true );
        if ( getIndex > 4 ) getStamp04.SetActive ( true );
        if ( getIndex > 5 ) getStamp05.SetActive ( true );
        if ( getIndex > 6 ) getStamp06.SetActive ( true );
        if ( getIndex > 7 ) getStamp07.SetActive ( true );
        if ( getIndex > 8 ) getStamp08.SetActive ( true );
        if ( getIndex > 9 ) getStamp09.SetActive ( true );

        iTween.ScaleTo ( sketchBookFrame , iTweenSupporter.timeHashXY ( 1.0f , 1.0f , true , 0.5f , 0.0f , iTween.EaseType.easeOutBack ) );

        yield return new WaitForSeconds ( 1.5f );

        // Today's stamp is picked by index, and any value other than 1 to 9 falls through to
        // getStamp10.
        GameObject stamp;
        if ( getIndex == 1 ) stamp = getStamp01;
        else if ( getIndex == 2 ) stamp = getStamp02;
        else if ( getIndex == 3 ) stamp = getStamp03;
        else if ( getIndex == 4 ) stamp = getStamp04;
        else if ( getIndex == 5 ) stamp = getStamp05;
        else if ( getIndex == 6 ) stamp = getStamp06;
        else if ( getIndex == 7 ) stamp = getStamp07;
        else if ( getIndex == 8 ) stamp = getStamp08;
        else if ( getIndex == 9 ) stamp = getStamp09;
        else stamp = getStamp10;

        // Today's stamp starts enlarged at 1.3 and transparent, then shrinks toward 1 while fading
        // in; after 0.55 seconds the stamp sound plays and it bounces to 1.1 and back.
        stamp.GetComponent<RectTransform>().localScale = new Vector3 ( 1.3f , 1.3f , 1.0f );
        ChangeObjectKit.alpha ( stamp , 0.0f );
        stamp.SetActive ( true );
        iTween.ScaleTo ( stamp , iTweenSupporter.timeHashXY ( 1.0f , 1.0f , true , 0.5f , 0.0f , iTween.EaseType.easeInQuad ) );
        FadeKit.AlphaTo ( stamp , 1.0f , 0.3f , 0.0f , false );

        yield return new WaitForSeconds ( 0.55f );

        Audio2dPlayerKit.playSE ( getClass.audioList.stampSE01 );

        iTween.ScaleTo ( stamp , iTweenSupporter.timeHashXY ( 1.1f , 1.1f , true , 0.2f , 0.0f , iTween.EaseType.easeOutQuad ) );

        yield return new WaitForSeconds ( 0.25f );

        iTween.ScaleTo ( stamp , iTweenSupporter.timeHashXY ( 1.0f , 1.0f , true , 0.3f , 0.0f , iTween.EaseType.easeInQuad ) );

        yield return new WaitForSeconds ( 0.5f );

        pleaseTouchDisplayLine.SetActive ( true );
        // Tapping is enabled only after the whole animation, so touchDown_Screen ignores taps
        // while it runs.
        isTouchActive_TextFrame = true;
    }

    private IEnumerator hide_LoginBonus_IE () {
        pleaseTouchDisplayLine.SetActive ( false );
        iTween.ScaleTo ( sketchBookFrame , iTweenSupporter.timeHashXY ( 0.05f , 0.05f , true , 0.3f , 0.0f , iTween.EaseType.linear ) );
        yield return new WaitForSeconds ( 0.35f );
        sketchBookFrame.SetActive ( false );
        loginBonusPack.SetActive ( false );
    }

    //-----------------------------
    // Public Method
    //-----------------------------
    public void touchDown_Screen () { if ( isTouchActive_TextFrame ) {
        isTouchActive_TextFrame = false;
        Audio2dPlayerKit.playSE ( getClass.audioList.pikonSE01 );

        // Hiding the card and showing the item text run as parallel coroutines; the text frame
        // coroutine starts in the same frame, while the card is deactivated after its 0.35 second
        // wait.
        StartCoroutine ( hide_LoginBonus_IE() );
        StartCoroutine ( getClass.textFrameManager.display_LB_GetItemText_IE() );
    }}

    //-----------------------------
    // MonoBehaviour Methods
    //-----------------------------
    void Start () {
        // getClass is set here, so display_LoginBonus_IE and touchDown_Screen must not run before
        // Start.
        getClass = GetClass.self;
    }
}
}//Change Point
