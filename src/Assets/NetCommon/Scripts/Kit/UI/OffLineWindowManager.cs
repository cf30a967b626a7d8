/*
 * Shows a modal offline notice. The static factory adds a throwaway copy of this component to the
 * given panel only to read the prefab property. It clones the prefab under that panel and hands
 * the clone's own manager a reference to the clone's root. The clone's Start fades in a dark
 * backdrop, then reveals the frame and enables touch. Closing plays an optional sound, reverses
 * the fade and destroys the whole clone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OffLineWindowManager : MonoBehaviour
{

    public GameObject masterSetPrehab {
        get { return GetResourcesKit.prehab ("OffLineWindowSet"); }
    }

    public GameObject makedWindowSet { get; set;}

    public AudioMaterial buttonSeMtr;

    public GameObject blackBackPanel;
    public GameObject frame_01;

	public bool isTouchActive = false;

    //　インスタンス生成
    public static OffLineWindowManager showOffLineWindow (GameObject mainPanel)
    {

		// クラスはダミーなので同じ場所に格納する
		OffLineWindowManager dummyManager = mainPanel.AddComponent<OffLineWindowManager> ();

		// set
		GameObject makedWindowSet = MakeKit.cloneObject (dummyManager.masterSetPrehab, mainPanel, false);
		// The prefab root must carry its own OffLineWindowManager; that instance, not the
		// throwaway one, drives the window from here on.
		OffLineWindowManager scripts = makedWindowSet.GetComponent<OffLineWindowManager> ();
		scripts.makedWindowSet = makedWindowSet;

        Object.Destroy(dummyManager);

        return scripts;

    }

	public IEnumerator show_OffLineWindow_IE()
    {

        // show
        FadeKit.AlphaTo(blackBackPanel, 0.49019608f, 0.1f, 0f, false);
        // The wait matches the fade duration, so the frame appears only once the backdrop has
        // darkened.
        yield return new WaitForSeconds(0.1f);
        frame_01.SetActive(true);

		isTouchActive = true;

	}

	public IEnumerator hide_OffLineWindow_IE()
    {

        // hide
        frame_01.SetActive(false);
        FadeKit.AlphaTo(blackBackPanel, 0f, 0.1f, 0f, false);
        yield return new WaitForSeconds(0.1f);

        // Destroying the clone's root removes the window and this component with it.
        Destroy(makedWindowSet);

	}

	// フレームUI

	public void touchDown_Close() {

		// Taps that arrive before the show coroutine has finished are ignored.
		if (isTouchActive) {

			// SE
			if (buttonSeMtr != null) {
				Audio2dPlayerKit.playSE (buttonSeMtr);
			}

			// 終了
			StartCoroutine (hide_OffLineWindow_IE ());

		}

	}

    /** 初期化処理 */
    void Start()
    {

        // アニメ開始
        StartCoroutine(show_OffLineWindow_IE());

    }

}
