/*
 * Checks that SceneFadeChanger fades out, loads the next scene and then plays the queued BGM on
 * the object that persists across scenes. The assembly attribute below stops xUnit from running
 * test classes in parallel, which matters because every test goes through the static Host,
 * UserData and PlayerPrefs state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneFadeTests {
	[Fact]
	public void StartFadesOutLoadsTheNextSceneAndPlaysTheQueuedBgm() {
		Host.Start(null, "SpecialGame");
		GameObject persistent = GameObject.Find(Host.persistentName);
		GameObject oldScene = GameObject.Find("GetHierarchyObject");
		Assert.NotNull(oldScene);

		// The BGM is queued before the fade starts.
		SceneFadeChanger.playBGM_AfterDisplay("bgm_Title", 0.5f, 1f);
		SceneFadeChanger.start("Title", 0.5f, 0.5f);
		Host.wait(0.2f);
		// 0.2 seconds into a 0.5-second fade-out, the old scene is still active.
		Assert.Equal("SpecialGame", SceneManager.GetActiveScene().name);
		Host.wait(1f);

		Assert.Equal("Title", SceneManager.GetActiveScene().name);
		// Unity's overloaded == reports destroyed objects as null, so this shows the old scene's
		// object was destroyed while the persistent one survived.
		Assert.True(oldScene == null);
		Assert.True(persistent != null);
		Assert.Equal("SpecialGame", SceneFadeChanger.nameOfBeforeScene);
		// Exactly one source on the persistent object is playing.
		AudioSource bgm = persistent.GetComponents<AudioSource>().Single(a => a.isPlaying);
		Assert.Equal("bgm_Title", bgm.clip.name);
	}
}
