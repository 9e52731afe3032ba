/*
 * Builds the main scene and checks it by stepping the engine and sending Program commands, as a
 * player would. It covers the start-up list and count, sheep spawning, the new-catch dialog,
 * collecting onto icons, icon entries, the arrows, home, the sliders and the clouds. Play must run
 * first in every test, because the engine and GlobalVariables are static. The other helpers read
 * back the dialog panel's children by name.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using Xunit;

/// <summary>The jobs, through the scene that example/ builds, stepped and pressed as Program does.</summary>
public class SceneTests
{
	// Random.InitState seeds whose first rarity rolls give these kinds.
	internal const int NormalSeed = 1;
	internal const int MechaSeed = 2712;

	/// <summary>
	/// Sets the globals and the Random seed before Build, so that start-up sees them; count 42
	/// appears in both numeric texts. Play then steps one frame before returning the GameManager.
	/// </summary>
	internal static GameManager Play(int seed, int count = 0)
	{
		Engine.Reset();
		GlobalVariables.SheepCount = count;
		GlobalVariables.TempoSheepCountRead = 0;
		GlobalVariables.SheepReadVoiceOnOff = false;
		// Seeding before Build fixes the first rarity roll, and that roll decides the first
		// sheep's kind.
		UnityEngine.Random.InitState(seed);
		var manager = MainScene.Build();
		Engine.Step();
		return manager;
	}

	/// <summary>
	/// Counts the BoxCollider2D objects and steps up to 600 frames until there is one more, then
	/// returns the last element of the array. If none appears in that time it returns null.
	/// </summary>
	internal static GameObject NextSheep()
	{
		var before = Object.FindObjectsOfType<BoxCollider2D>().Length;
		for (int frame = 0; frame < 600; frame++)
		{
			Engine.Step();
			var sheep = Object.FindObjectsOfType<BoxCollider2D>();
			if (sheep.Length > before) { return sheep[sheep.Length - 1].gameObject; }
		}
		return null;
	}

	/// <summary>
	/// The invariant culture keeps a decimal comma out of the command. For example, x -4.5 and y
	/// 0.13 give "tap -4.5 0.13".
	/// </summary>
	internal static void Tap(GameObject sheep)
	{
		var p = sheep.transform.position;
		Program.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", p.x, p.y));
	}

	internal static string Shown(GameManager manager, string name)
	{
		return manager.SheepGetDialogPanel.transform.Find(name).GetComponent<Text>().text;
	}

	static string SheepSprite(GameManager manager)
	{
		return manager.SheepGetDialogPanel.transform.Find("Image_sheep").GetComponent<Image>().sprite.name;
	}

	/// <summary>
	/// Counts how many of Image_star1 to Image_star7 show the sprite named "star", so the result is
	/// 0 to 7.
	/// </summary>
	static int StarsLit(GameManager manager)
	{
		int lit = 0;
		for (int n = 1; n <= 7; n++)
		{
			lit += manager.SheepGetDialogPanel.transform.Find("Image_star" + n).GetComponent<Image>().sprite.name == "star" ? 1 : 0;
		}
		return lit;
	}

	[Fact]
	public void StartListsLockedIconsAndTheCount()
	{
		var manager = Play(NormalSeed, 42);

		// There are 17 icons, each a child of the list contents, labelled No.001 to No.017 and
		// starting Locked. Their tint hue falls by 0.04 per icon from 0.72; for example n 4 gives
		// hue 0.56. Only r and b are compared, to three places.
		Assert.Equal(17, GlobalVariables.SheepIcon.Length);
		for (int n = 0; n < 17; n++)
		{
			var icon = GlobalVariables.SheepIcon[n].transform;
			Assert.Same(manager.ListContentsObject.transform, icon.parent);
			Assert.Equal("No." + (n + 1).ToString("000"), icon.Find("Text").GetComponent<Text>().text);
			Assert.Equal("Locked", icon.Find("Image").GetComponent<Image>().sprite.name);
			var expected = Color.HSVToRGB(0.72f - 0.04f * n, 0.8f, 0.9f);
			Assert.Equal(expected.r, icon.GetComponent<Image>().color.r, 3);
			Assert.Equal(expected.b, icon.GetComponent<Image>().color.b, 3);
		}
		Assert.Equal("42", manager.TextNumberNumeric.transform.Find("Text_number_numeric").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("42", manager.TextNumberNumeric.transform.Find("Text_number_numeric2").GetComponent<TextMeshProUGUI>().text);
		Assert.False(manager.SheepGetDialogPanel.activeSelf);
	}

	[Theory]
	[InlineData(NormalSeed, "normal_sheep(Clone)")]
	[InlineData(MechaSeed, "mecha_sheep(Clone)")]
	public void SheepAppearsAfterItsIntervalAsRolled(int seed, string name)
	{
		Play(seed);
		var sheep = NextSheep();

		Assert.Equal(name, sheep.name);
		// The first sheep appears about 1 s in, no later than 1.5 frames after that, at x -5 and y
		// 0.13.
		Assert.InRange(Time.time, 1.0f, 1.0f + 1.5f * Engine.FrameTime);
		Assert.Equal(-5f, sheep.transform.position.x, 4);
		Assert.Equal(0.13f, sheep.transform.position.y, 4);
	}

	[Fact]
	public void TappingASheepOpensTheNewCatchDialog()
	{
		var manager = Play(MechaSeed);
		Tap(NextSheep());

		Assert.True(manager.SheepGetDialogPanel.activeSelf);
		Assert.Equal("File No.11", Shown(manager, "Text_file_no"));
		Assert.Equal("メカひつじ", Shown(manager, "Text_type"));
		Assert.Equal("ゲットしたった！！！", Shown(manager, "Text_explanation"));
		Assert.Equal("mecha_sheep", SheepSprite(manager));
		// A new catch also shows KeyInvalidPanel. No star is lit at first, and after 1.5 s four
		// are lit for the mecha kind.
		Assert.True(manager.KeyInvalidPanel.activeSelf);
		Assert.Equal(0, StarsLit(manager));
		Engine.Run(1.5f);
		Assert.Equal(4, StarsLit(manager));

		// A normal sheep tapped while the dialog is open leaves the shown type unchanged.
		Tap(Object.Instantiate(manager.SheepObjectNormal, new Vector3(3f, 0.13f, 0f), Quaternion.identity));
		Assert.Equal("メカひつじ", Shown(manager, "Text_type"));
	}

	[Fact]
	public void CloseButtonCollectsTheKindOntoItsIcon()
	{
		var manager = Play(MechaSeed);
		Tap(NextSheep());
		Engine.Run(1f);
		// Closing collects the kind at once and hides KeyInvalidPanel, but the dialog stays for
		// about 0.5 s. After 1.5 s more the icon shows the kind's sprite, and the particle has
		// stopped at the icon's position.
		Program.Do("click CloseButton");

		Assert.Equal(SheepCollection.COLLECTED, GlobalVariables.Sheep[(int)SheepType.MECHA_SHEEP].Collected);
		Assert.False(manager.KeyInvalidPanel.activeSelf);
		Assert.True(manager.SheepGetDialogPanel.activeSelf);
		Engine.Run(0.5f);
		Assert.False(manager.SheepGetDialogPanel.activeSelf);
		Engine.Run(1.5f);
		var icon = GlobalVariables.SheepIcon[(int)SheepType.MECHA_SHEEP];
		Assert.Equal("mecha_sheep", icon.transform.Find("Image").GetComponent<Image>().sprite.name);
		Assert.False(manager.SheepGetParticle.activeSelf);
		Assert.Equal(icon.transform.position.x, manager.SheepGetParticle.transform.position.x, 4);
		Assert.Equal(icon.transform.position.y, manager.SheepGetParticle.transform.position.y, 4);

		// A sheep of a kind already collected does not open the dialog again.
		Tap(Object.Instantiate(manager.SheepObjectMecha, new Vector3(3f, 0.13f, 0f), Quaternion.identity));
		Assert.False(manager.SheepGetDialogPanel.activeSelf);
	}

	[Fact]
	public void IconsOpenEntryViewsExceptDuringANewCatch()
	{
		var manager = Play(MechaSeed);
		// Icon 3 for a kind not yet seen shows the question sprite and ??? as the type.
		Program.Do("icon 3");
		Assert.True(manager.SheepGetDialogPanel.activeSelf);
		Assert.Equal("question", SheepSprite(manager));
		Assert.Equal("まだ出現していません", Shown(manager, "Text_explanation"));
		Assert.Equal("???", Shown(manager, "Text_type"));

		// Marking the naked kind collected by hand is enough for icon 10 to show its full entry
		// with 3 stars.
		GlobalVariables.Sheep[(int)SheepType.NAKED_SHEEP].Collected = SheepCollection.COLLECTED;
		Program.Do("icon 10");
		Assert.Equal("File No.10", Shown(manager, "Text_file_no"));
		Assert.Equal("naked_sheep", SheepSprite(manager));
		Assert.Equal("はだかひつじ", Shown(manager, "Text_type"));
		Assert.Equal(GlobalVariables.Sheep[(int)SheepType.NAKED_SHEEP].Explanation, Shown(manager, "Text_explanation"));
		Assert.Equal(3, StarsLit(manager));

		// After a new catch, icon 3 still leaves the caught kind's type on show rather than
		// opening its own entry.
		Program.Do("click CloseButton");
		Tap(NextSheep());
		Program.Do("icon 3");
		Assert.Equal("メカひつじ", Shown(manager, "Text_type"));
	}

	[Fact]
	public void ArrowsSlideTheList()
	{
		var manager = Play(NormalSeed);
		// Each arrow slides the list contents 16 units within 1 s: right moves it to -16 and left
		// brings it back to 0.
		Program.Do("click MenuRightArrowButton");
		Engine.Run(1f);
		Assert.Equal(-16f, manager.ListContentsObject.transform.localPosition.x, 4);
		Program.Do("click MenuLeftArrowButton");
		Engine.Run(1f);
		Assert.Equal(0f, manager.ListContentsObject.transform.localPosition.x, 4);
	}

	[Fact]
	public void HomeAsksForTheTitleScene()
	{
		Play(NormalSeed);
		Program.Do("click HomeButton");
		Assert.Equal("Title", SceneManager.requestedScene);
	}

	[Fact]
	public void SlidersStoreTheVoiceSettings()
	{
		Play(NormalSeed);
		Program.Do("slider Slider_voice_speed 5");
		Program.Do("slider Slider_voice_onoff 1");
		// Each slider stores its value both in GlobalVariables and in PlayerPrefs; the on/off
		// value 1 reads as true.
		Assert.Equal(5, GlobalVariables.TempoSheepCountRead);
		Assert.Equal(5, PlayerPrefs.GetInt("TEMPO_SHEEP_COUNT"));
		Assert.True(GlobalVariables.SheepReadVoiceOnOff);
		Assert.Equal(1, PlayerPrefs.GetInt("VOICE_ON_OFF"));
	}

	[Fact]
	public void CloudsDriftLeftAndComeBackAtTheRight()
	{
		var manager = Play(NormalSeed);
		float x = manager.Cloud2.transform.position.x;
		Engine.Run(1f);
		Assert.True(manager.Cloud2.transform.position.x < x);

		// Cloud1 placed at x -12 comes back after one step, between the camera's right edge and 2
		// units past it.
		manager.Cloud1.transform.position = new Vector3(-12f, 4f, 0f);
		Engine.Step();
		float right = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, 0f)).x;
		Assert.InRange(manager.Cloud1.transform.position.x, right, right + 2f);
	}
}
