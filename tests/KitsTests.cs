/*
 * Checks two helpers directly: the word checker flags multibyte text, strips it, and refuses NG
 * words, and the prefab maker puts each clone under the given parent. The engine is started in
 * Title first so that prefabs can be loaded.
 */
using UnityEngine;
using Xunit;

public class KitsTests {
	[Fact]
	public void FailedWordsCheckerRefusesMultibyteAndNgWords() {
		Assert.True(FailedWordsChecker.isThereMultibyteCharacter("すし太郎"));
		Assert.False(FailedWordsChecker.isThereMultibyteCharacter("Sushi Taro"));
		Assert.Equal("ab", FailedWordsChecker.deleteTheMultibyteCharacter("aすしb"));
		Assert.False(FailedWordsChecker.isSafeWords("SHITshop", true, true));
		Assert.False(FailedWordsChecker.isSafeWords("お前バカ", true, true));
		Assert.True(FailedWordsChecker.isSafeWords("Jackie Sushi", true, true));
	}

	[Fact]
	public void MakePrehabContentsPlacesTheCloneUnderItsParent() {
		Host.Start(null, "Title");
		GameObject parent = new GameObject("Parts");
		GameObject hall = GetResourcesKit.makePrehabContents("Store", "Hall", parent, true);
		Assert.Same(parent.transform, hall.transform.parent);
		Assert.NotNull(hall.GetComponent<MemorizeString>());
		// A second call makes a second object instead of returning the first, so the parent ends
		// with two children.
		Assert.NotSame(hall, GetResourcesKit.makePrehabContents("Store", "Hall", parent, true));
		Assert.Equal(2, parent.transform.childCount);
	}
}
