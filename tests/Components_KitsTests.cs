/*
 * Checks the static helper kits and the small per-object components on plain objects made in the
 * Title scene. These cover list shuffles, string and number conversion, single-axis transform
 * setters, colouring and sibling ordering, cloning, random picks, checks, sound and screen
 * information. Each test sets its inputs directly and asserts exact results, so the comments trace
 * the numbers. The tests that change the language or the network put them back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ComponentScene;
using autoRun;

// The small kits and the components that keep a value on an object or localize it, on objects of a loaded scene.
public class Components_KitsTests {

	// ---- MemorizeBool / MemorizeGameObject / MemorizeImage ----
	[Fact]
	public void MemorizeComponentsKeepAValueOnTheirObject() {
		Host.Start(null, "Title");
		GameObject slot = make("Slot"), other = make("Other", typeof(Image));
		// An object with nothing stored answers true for getBool and null for getObject and
		// getImage. Each value belongs to one object, so setting slot leaves other untouched.
		Assert.True(MemorizeBool.getBool(slot));
		MemorizeBool.setBool(slot, false);
		Assert.False(MemorizeBool.getBool(slot));
		Assert.True(MemorizeBool.getBool(other));
		MemorizeGameObject.setObject(slot, other);
		Assert.Same(other, MemorizeGameObject.getObject(slot));
		Assert.Null(MemorizeGameObject.getObject(other));
		MemorizeImage.setObject(slot, other.GetComponent<Image>());
		Assert.Same(other.GetComponent<Image>(), MemorizeImage.getImage(slot));
		Assert.Null(MemorizeImage.getImage(other));
	}

	// ---- AutoLocalizeTransform / AutoLocalizeUIImageSprite / AutoLocalizeUIText ----
	// the object as a scene file holds it: fields set, then woken
	static GameObject localized(string lang) {
		Host.Start(null, "Title");
		// The language is set before the object wakes, so the components see it when they first
		// run.
		Host.Run("lang " + lang);
		GameObject go = make("Title", typeof(Image));
		go.SetActive(false);
		AutoLocalizeTransform t = go.AddComponent<AutoLocalizeTransform>();
		// The transform and sprite changes are set for English and the text change for Chinese, so
		// one run shows both a matching and a non-matching language.
		t.language = AutoLocalizeTransform.LanguageType.English;
		t.isChangePosition = true; t.isLocalPosition = true; t.position = new Vector3(10, 20, 0);
		t.isChangeScale = true; t.scale = new Vector3(0.5f, 0.5f, 1);
		t.isChangeSize = true; t.size = new Vector2(300, 80);
		go.AddComponent<AutoLocalizeUIImageSprite>().setSprite = new Sprite { name = "title_en" };
		GameObject label = make("Label", typeof(Text));
		label.transform.SetParent(go.transform, false);
		AutoLocalizeUIText text = label.AddComponent<AutoLocalizeUIText>();
		text.language = AutoLocalizeUIText.LanguageType.Chinese;
		text.setText = "开店";
		// The label starts with a different string, so a swap of text is visible.
		label.GetComponent<Text>().text = "開店";
		go.SetActive(true);
		Host.wait(0.1f);
		return go;
	}

	[Fact]
	public void AutoLocalizeChangesAnObjectOnlyForItsLanguageThenLeaves() {
		GameObject go = localized("en");
		// In English the position, scale, size and sprite are applied, while the Chinese text is
		// left as it was.
		Assert.Equal(new Vector3(10, 20, 0), go.transform.localPosition);
		Assert.Equal(new Vector3(0.5f, 0.5f, 1), go.transform.localScale);
		Assert.Equal(new Vector2(300, 80), go.GetComponent<RectTransform>().sizeDelta);
		Assert.Equal("title_en", go.GetComponent<Image>().sprite.name);
		Assert.Equal("開店", go.transform.Find("Label").GetComponent<Text>().text);
		// The components for the current language are gone from the object afterwards.
		Assert.Null(go.GetComponent<AutoLocalizeTransform>());
		Assert.Null(go.GetComponent<AutoLocalizeUIImageSprite>());

		go = localized("zh");
		// In Chinese the transform and sprite stay at their defaults, and only the text is
		// swapped.
		Assert.Equal(Vector3.zero, go.transform.localPosition);
		Assert.Equal(Vector3.one, go.transform.localScale);
		Assert.Null(go.GetComponent<Image>().sprite);
		Assert.Equal("开店", go.transform.Find("Label").GetComponent<Text>().text);
		Assert.Null(go.transform.Find("Label").GetComponent<AutoLocalizeUIText>());
		// Back to Japanese, which other tests, such as the CheckKit one, expect.
		Host.Run("lang ja");
	}

	// ---- ListExtensions / ChangeKit ----
	[Fact]
	public void ShufflesKeepEveryItem() {
		var list = Enumerable.Range(0, 50).ToList();
		// A 50-item shuffle that returns in its starting order is vanishingly unlikely, so the
		// NotEqual check is practical; sorting proves that no item was lost or doubled.
		list.Shuffle();
		Assert.NotEqual(Enumerable.Range(0, 50), list);
		Assert.Equal(Enumerable.Range(0, 50), list.OrderBy(i => i));
		// Swap exchanges two positions in place. The copy is then shuffled by ChangeKit and must
		// differ from list while holding the same items.
		list.Swap(0, 49);
		var again = list.ToList();
		ChangeKit.shuffleTheList(again);
		Assert.NotEqual(list, again);
		Assert.Equal(Enumerable.Range(0, 50), again.OrderBy(i => i));
	}

	[Fact]
	public void ChangeKitTurnsPositionsToKeysAndNumbersToFixedDigits() {
		Vector3 p = new Vector3(3, 0.01f, -2.5f);
		// The three components are joined with '^', and parsing that string gives back the same
		// vector.
		Assert.Equal("3^0.01^-2.5", ChangeKit.toString(p));
		Assert.Equal(p, ChangeKit.parseToVector3(ChangeKit.toString(p)));
		// intToString pads with leading zeros to the given number of digits; 123 already has three
		// and is unchanged.
		Assert.Equal("005", ChangeKit.intToString(5, 3));
		Assert.Equal("042", ChangeKit.intToString(42, 3));
		Assert.Equal("123", ChangeKit.intToString(123, 3));
		Assert.Equal("07", ChangeKit.intToString(7, 2));
		Assert.Equal("7", ChangeKit.intToString(7, 1));
		// alphaOfcolor keeps red, green and blue and replaces only alpha.
		Assert.Equal(new Vector4(1, 0.5f, 0, 0.3f), ChangeKit.alphaOfcolor(new Color(1, 0.5f, 0, 1), 0.3f));
	}

	// ---- TransformExtensions ----
	[Fact]
	public void TransformExtensionsChangeOneAxis() {
		Host.Start(null, "Title");
		Transform parent = make("Parent").transform, t = make("Child").transform;
		parent.position = new Vector3(100, 0, 0);
		t.SetParent(parent, false);
		// The parent is at x 100, so setting world x to 150 gives local x 50. Adding 5 to world y
		// gives local y 5 because the parent sits at y 0.
		t.positionSet_x(150);
		t.positionPlus_y(5);
		Assert.Equal(new Vector3(50, 5, 0), t.localPosition);
		// Back in world space, local z −3 appears as (150, 5, −3).
		t.localPositionPlus_z(-3);
		Assert.Equal(new Vector3(150, 5, -3), t.position);
		t.eulerAnglePlus_y(90);
		t.localEulerAngleSet_z(30);
		Assert.Equal(new Vector3(0, 90, 30), t.localEulerAngles);
		// The scale helpers change one axis each: x is set to 2, y is raised from 1 to 1.5, and z
		// stays at 1.
		t.SetLocalScaleX(2);
		t.AddLocalScaleY(0.5f);
		Assert.Equal(new Vector3(2, 1.5f, 1), t.localScale);
	}

	// ---- ChangeObjectKit ----
	[Fact]
	public void ChangeObjectKitColoursWhateverShowsTheObject() {
		Host.Start(null, "Title");
		GameObject cube = make("Cube", typeof(Renderer)), image = make("Image", typeof(Image)), text = make("Text", typeof(Text));
		GameObject sprite = make("Sprite", typeof(SpriteRenderer)), raw = make("Raw", typeof(RawImage));
		// color works on each kind of visual: the Renderer's material, Image, Text, SpriteRenderer
		// and RawImage.
		foreach (GameObject go in new[] { cube, image, text, sprite, raw }) ChangeObjectKit.color(go, new Color(1, 0, 0, 1));
		// alpha keeps the colour and replaces only its alpha: 0.5 on the cube and 0.25 on the raw
		// image.
		ChangeObjectKit.alpha(cube, 0.5f);
		ChangeObjectKit.alpha(raw, 0.25f);
		Assert.Equal(new Color(1, 0, 0, 0.5f), cube.GetComponent<Renderer>().material.color);
		Assert.Equal(new Color(1, 0, 0, 1), image.GetComponent<Image>().color);
		Assert.Equal(new Color(1, 0, 0, 1), text.GetComponent<Text>().color);
		Assert.Equal(new Color(1, 0, 0, 1), sprite.GetComponent<Renderer>().material.color);
		Assert.Equal(new Color(1, 0, 0, 0.25f), raw.GetComponent<RawImage>().color);
		ChangeObjectKit.UIImageAlpha(image, 0.2f);
		// UIImageScale sets x and y and leaves z at 1; the position helper adds 40 to local x,
		// starting from 0.
		ChangeObjectKit.UIImageScale(image, 2, 3);
		ChangeObjectKit.UIImagePositionPlus_x(image, 40);
		ChangeObjectKit.UIImageEnabled(image, false);
		Assert.Equal(0.2f, image.GetComponent<Image>().color.a);
		Assert.Equal(new Vector3(2, 3, 1), image.transform.localScale);
		Assert.Equal(40f, image.transform.localPosition.x);
		Assert.False(image.GetComponent<Image>().enabled);
		ChangeObjectKit.UITextString(text, "Sushi");
		ChangeObjectKit.UITextAlpha(text, 0.5f);
		Assert.Equal("Sushi", text.GetComponent<Text>().text);
		Assert.Equal(0.5f, text.GetComponent<Text>().color.a);
	}

	[Fact]
	public void ChangeObjectKitSwapsATextWhileHiddenForAFrame() {
		Host.Start(null, "Title");
		Text text = make("Text", typeof(Text)).GetComponent<Text>();
		text.text = "short";
		// StartCoroutine runs the routine up to its first yield at once, so the text is hidden
		// with alpha 0 and still holds its old string.
		text.StartCoroutine(ChangeObjectKit.UITextStringAfterOneFrame_IE(text.gameObject, "a much longer text"));
		Assert.Equal(0f, text.color.a);
		Assert.Equal("short", text.text);
		// One frame later the new string is in and alpha is back to 1.
		Engine.Step(Host.step);
		Assert.Equal(1f, text.color.a);
		Assert.Equal("a much longer text", text.text);
	}

	[Fact]
	public void ChangeObjectKitReordersSiblings() {
		Host.Start(null, "Title");
		Transform list = make("List").transform;
		foreach (string n in new[] { "A", "B", "C", "D" }) make(n).transform.SetParent(list, false);
		string order() { return string.Concat(list.Cast<Transform>().Select(t => t.name)); }
		// mostDown moves A to the end and mostUp moves D to the front. up and down shift by one
		// index: C moves from 2 to 1, then D from 0 to 1, giving CDBA.
		ChangeObjectKit.mostDownSiblingIndex(list.Find("A").gameObject);
		Assert.Equal("BCDA", order());
		ChangeObjectKit.mostUpSiblingIndex(list.Find("D").gameObject);
		Assert.Equal("DBCA", order());
		ChangeObjectKit.upSiblingIndex(list.Find("C").gameObject);
		ChangeObjectKit.downSiblingIndex(list.Find("D").gameObject);
		Assert.Equal("CDBA", order());
		GameObject e = make("E");
		// Given a second object, E joins B's parent just before B, and F joins just after it, so F
		// ends at index 4.
		ChangeObjectKit.upSiblingIndex(e, list.Find("B").gameObject);
		Assert.Equal("CDEBA", order());
		GameObject f = make("F");
		ChangeObjectKit.downSiblingIndex(f, list.Find("B").gameObject);
		Assert.Equal("CDEBFA", order());
		Assert.Equal(4, ChangeObjectKit.getSiblingIndex(f));
		// a sibling from before the other one lands just above or below it
		ChangeObjectKit.upSiblingIndex(list.Find("C").gameObject, list.Find("B").gameObject);
		Assert.Equal("DECBFA", order());
		ChangeObjectKit.downSiblingIndex(list.Find("D").gameObject, list.Find("F").gameObject);
		Assert.Equal("ECBFDA", order());
	}

	// ---- MakeKit ----
	[Fact]
	public void MakeKitClonesBesideOrUnderAnObjectWhereAsked() {
		Host.Start(null, "Title");
		GameObject parent = make("Parent"), other = make("Other");
		parent.transform.position = new Vector3(100, 0, 0);
		other.transform.position = new Vector3(0, 50, 0);
		GameObject original = make("Dish", typeof(MemorizeString));
		original.transform.SetParent(parent.transform, false);
		original.GetComponent<MemorizeString>().text01 = "Maguro";
		// With true, the clone keeps the original's parent and takes the vector as its local
		// position; components and their values are copied.
		GameObject beside = MakeKit.cloneObject(original, new Vector3(1, 2, 3), true);
		Assert.Same(parent.transform, beside.transform.parent);
		Assert.Equal(new Vector3(1, 2, 3), beside.transform.localPosition);
		Assert.Equal("Maguro", beside.GetComponent<MemorizeString>().text01);
		// With false, the vector is a world position: under a parent at x 100, world x 110 is
		// local x 10.
		GameObject world = MakeKit.cloneObject(original, new Vector3(110, 0, 0), new Vector3(0, 90, 0), new Vector3(2, 2, 2), false);
		Assert.Equal(new Vector3(10, 0, 0), world.transform.localPosition);
		Assert.Equal(new Vector3(0, 90, 0), world.transform.eulerAngles);
		// Under other at y 50, world (5, 5, 0) is local (5, −45, 0). The parent still holds the
		// original and two clones.
		GameObject under = MakeKit.cloneObject(original, other, new Vector3(5, 5, 0), false);
		Assert.Same(other.transform, under.transform.parent);
		Assert.Equal(new Vector3(5, -45, 0), under.transform.localPosition);
		Assert.Equal(3, parent.transform.childCount);
	}

	[Fact]
	public void MakeKitMakesColoursAndDistinctRandomNumbers() {
		Assert.Equal(new Color(1, 0.2f, 0, 0.5f), MakeKit.colorFromRGBA(1, 0.2f, 0, 0.5f));
		// colorFromRGBA_max255 divides by 255, so 51 becomes 0.2. Unity's Vector4 == compares with
		// a small tolerance, which absorbs the rounding of 51/255.
		Assert.True((Vector4)new Color(1, 0.2f, 0, 1) == MakeKit.colorFromRGBA_max255(255, 51, 0, 255));
		// Picks distinct integers from 3 to 12 inclusive; asking for 20 of the 10 available
		// returns all 10 in ascending order.
		List<int> picked = MakeKit.multipleRandomNumber(3, 12, 6);
		Assert.Equal(6, picked.Distinct().Count());
		Assert.All(picked, n => Assert.InRange(n, 3, 12));
		Assert.Equal(Enumerable.Range(3, 10), MakeKit.multipleRandomNumber(3, 12, 20));
		// Without the flag each string starts with a lowercase letter; with it, 2000 calls yield
		// exactly 52 distinct strings.
		Assert.All(Enumerable.Range(0, 50).Select(i => MakeKit.randomString_Once(false)), s => Assert.InRange(s[0], 'a', 'z'));
		Assert.Equal(52, Enumerable.Range(0, 2000).Select(i => MakeKit.randomString_Once(true)).Distinct().Count());
	}

	// ---- CheckKit ----
	[Fact]
	public void CheckKitAnswersLanguageNetworkTimeAndRectChecks() {
		Host.Start(null, "Title");
		// isJapaneseSystem holds with the language left at Japanese, and net off and net on switch
		// the online check.
		Assert.True(CheckKit.isJapaneseSystem);
		Assert.True(CheckKit.isNetWork_Online);
		Host.Run("net off");
		Assert.False(CheckKit.isNetWork_Online);
		Host.Run("net on");
		Assert.True(CheckKit.isOldTimeThanNow(DateTime.Now.AddMinutes(-1)));
		Assert.False(CheckKit.isOldTimeThanNow(DateTime.Now.AddMinutes(1)));
		// The rect is centred at (300, 500) and is 100 by 40 scaled by 2, so it spans x 200 to 400
		// and y 460 to 540.
		RectTransform rect = make("Button", typeof(Image)).GetComponent<RectTransform>();
		rect.position = new Vector3(300, 500, 0);
		rect.sizeDelta = new Vector2(100, 40);
		rect.localScale = new Vector3(2, 2, 1);
		// (390, 530) is inside, and (300, 545) is above the top edge.
		Assert.True(CheckKit.isOverlapToRectT(new Vector2(390, 530), rect));
		Assert.False(CheckKit.isOverlapToRectT(new Vector2(300, 545), rect));
		// x 430 is past the right edge with no margin; a margin of 40 in the second extra argument
		// takes it in.
		Assert.False(CheckKit.isOverlapToRectT(new Vector2(430, 500), rect, 0, 0, 0, 0));
		Assert.True(CheckKit.isOverlapToRectT(new Vector2(430, 500), rect, 0, 40, 0, 0));
	}

	// ---- BgmName ----
	[Fact]
	public void BgmNameNamesTheClipThatPlays() {
		Host.Start(null, "Title");
		// The BgmName constants give the clip and its volume; with a factor of 1, the playing
		// source has volume 0.5.
		Audio2dPlayerKit.playBGM(BgmName.purchase_01, BgmName.vol_purchase_01, 1f);
		// The BGM source lives on the host's persistent object, and only one of its sources is
		// playing.
		AudioSource bgm = GameObject.Find(Host.persistentName).GetComponents<AudioSource>().Single(a => a.isPlaying);
		Assert.Equal("PurchaseBGM_Dova_Composer03", bgm.clip.name);
		Assert.Equal(0.5f, bgm.volume);
	}

	// ---- Audio2dPlayerKit ----
	[Fact]
	public void Audio2dPlayerKitPlaysASoundAtItsVolumeAfterAQuietDelayedOne() {
		Host.Start(null, "Title");
		AudioSource played = null;
		AudioSource.onPlay = (source, clip) => played = source;
		Audio2dPlayerKit.playSEwithDelay(new AudioMaterial { volume = 0.3f }, 0.5f);
		AudioSource delayed = played;
		// A plain material played after the delayed 0.3 one reuses the same source at volume 1, so
		// the earlier volume is not kept.
		Audio2dPlayerKit.playSE(new AudioMaterial());
		Assert.Same(delayed, played);
		Assert.Equal(1f, played.volume);
	}

	// ---- BodyInformation ----
	[Fact]
	public void BodyInformationTellsTheScreenOfTheDevice() {
		// Density is 1 when the host starts and 2 afterwards, and the centre is still reported as
		// (320, 568).
		AndroidJavaObject.density = 1;
		Host.Start(null, "Title", "platform android");
		AndroidJavaObject.density = 2;
		Assert.Equal(new Vector2(320, 568), BodyInformation.debugScreenCenter);
		Assert.True(BodyInformation.isScreenPortrait);
		// turned on its side
		Screen.width = 1136; Screen.height = 640;
		// upDateScreenInformation records the orientation from the screen size at the time of the
		// call. Putting the size back afterwards still leaves landscape recorded.
		BodyInformation.upDateScreenInformation();
		Screen.width = 640; Screen.height = 1136;
		Assert.True(BodyInformation.isScreenLandscape);
		Assert.False(BodyInformation.isScreenPortrait);
	}
}
