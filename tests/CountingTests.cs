/*
 * Drives the scene that MainScene.Build makes, using engine steps and Program commands. It checks
 * that a sheep reaching the fence raises the count, stores it in PlayerPrefs and updates the
 * numeric and reader texts. It also checks that the count is read aloud as audio clips only when
 * the voice slider is on. Clips works on console output, so each test wraps the steps it checks in
 * PluginTests.Capture. Every test starts from SceneTests.Play, which resets the engine and the
 * shared globals.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Xunit;

/// <summary>Sheep walking past, counted at the fence and read aloud.</summary>
public class CountingTests
{
	/// <summary>
	/// Keeps only lines that begin "Play: " and takes the second space-separated word of each,
	/// joined by single spaces. With no such lines it returns the empty string, which the voice-off
	/// row expects.
	/// </summary>
	static string Clips(string output)
	{
		return string.Join(" ", output.Split('\n').Where(line => line.StartsWith("Play: ")).Select(line => line.Split(' ')[1]));
	}

	/// <summary>
	/// With voice off, the count and texts still change, but no "Play: " line may appear, so the
	/// expected clip list is empty.
	/// </summary>
	[Theory]
	[InlineData(true, "hitsujiga itt piki")]
	[InlineData(false, "")]
	public void SheepIsCountedAndReadAtTheFence(bool voice, string clips)
	{
		var manager = SceneTests.Play(SceneTests.NormalSeed);
		// Speed 5 is set before the sheep comes, and every played line below must then end with
		// "pitch 1.25".
		Program.Do("slider Slider_voice_speed 5");
		if (voice) { Program.Do("slider Slider_voice_onoff 1"); }
		var sheep = SceneTests.NextSheep();

		var output = PluginTests.Capture(() =>
		{
			// Steps one frame at a time until the first count, so that the position check sees the
			// frame on which the sheep was counted: its x must lie between 0 and 0.1.
			while (GlobalVariables.SheepCount == 0) { Engine.Step(); }
			Assert.InRange(sheep.transform.position.x, 0f, 0.1f);
			// The extra 0.8 s lets the reading and its clips happen inside the capture.
			Engine.Run(0.8f);
		});
		Assert.Equal(1, GlobalVariables.SheepCount);
		Assert.Equal(1, PlayerPrefs.GetInt("SHEEP_COUNT"));
		// After this run Text_number_numeric still shows 0 while Text_number_numeric2 already
		// shows 1, so the two texts do not change on the same frame.
		Assert.Equal("0", manager.TextNumberNumeric.transform.Find("Text_number_numeric").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("1", manager.TextNumberNumeric.transform.Find("Text_number_numeric2").GetComponent<TextMeshProUGUI>().text);
		Assert.Equal("ひつじがいっぴき", manager.TextReader.GetComponent<Text>().text);
		Assert.Equal(clips, Clips(output));
		Assert.All(output.Split('\n').Where(line => line.StartsWith("Play: ")), line => Assert.EndsWith("pitch 1.25", line.Trim()));

		// The next sheep is a normal one. After 5 s more, the first sheep must test false as an
		// object and the second must have been counted.
		Assert.Equal("normal_sheep(Clone)", SceneTests.NextSheep().name);
		Engine.Run(5f);
		Assert.False(sheep);
		Assert.Equal(2, GlobalVariables.SheepCount);
	}

	/// <summary>
	/// Each row presets the count through Play and calls ReadUpSheepCount directly. It checks the
	/// reader text and the clip names for counts from 1 up to 200000000. At 1000000000 the text is
	/// おしまい and no clip plays.
	/// </summary>
	[Theory]
	[InlineData(1, "ひつじがいっぴき", "hitsujiga itt piki")]
	[InlineData(3, "ひつじがさんびき", "hitsujiga san biki")]
	[InlineData(10, "ひつじがじゅっぴき", "hitsujiga jutt piki")]
	[InlineData(25, "ひつじがにじゅうごひき", "hitsujiga ni jyuu go hiki")]
	[InlineData(100, "ひつじがひゃっぴき", "hitsujiga hyakk piki")]
	[InlineData(300, "ひつじがさんびゃっぴき", "hitsujiga san byakk piki")]
	[InlineData(600, "ひつじがろっぴゃっぴき", "hitsujiga rokk pyakk piki")]
	[InlineData(1000, "ひつじがせんびき", "hitsujiga sen biki")]
	[InlineData(3000, "ひつじがさんぜんびき", "hitsujiga san zen biki")]
	[InlineData(8000, "ひつじがはっせんびき", "hitsujiga hatt sen biki")]
	[InlineData(10000, "ひつじがいちまんびき", "hitsujiga ichi man biki")]
	[InlineData(100001, "ひつじがじゅうまんいっぴき", "hitsujiga jyuu man itt piki")]
	[InlineData(1000005, "ひつじがひゃくまんごひき", "hitsujiga hyaku man go hiki")]
	[InlineData(30000000, "ひつじがさんぜんまんびき", "hitsujiga san zen man biki")]
	[InlineData(200000000, "ひつじがにおくひき", "hitsujiga ni oku hiki")]
	[InlineData(1000000000, "おしまい", "")]
	public void CountIsReadInWordsAndClips(int count, string words, string clips)
	{
		var manager = SceneTests.Play(SceneTests.NormalSeed, count);
		// Speed 7 with voice on; the 1.5 s run inside the capture is the window in which every
		// row's clips must appear.
		Program.Do("slider Slider_voice_speed 7");
		Program.Do("slider Slider_voice_onoff 1");

		var output = PluginTests.Capture(() =>
		{
			manager.ReadUpSheepCount();
			Engine.Run(1.5f);
		});
		Assert.Equal(words, manager.TextReader.GetComponent<Text>().text);
		Assert.Equal(clips, Clips(output));
	}

	[Fact]
	public void AnAppearedKindShowsItsSilhouette()
	{
		// With MechaSeed the first sheep is a mecha sheep. One step after it appears, icon 11
		// shows its sprite with r+g+b of 0, and ??? as the type, because it has appeared but was
		// never caught.
		var manager = SceneTests.Play(SceneTests.MechaSeed);
		SceneTests.NextSheep();
		Engine.Step();
		Program.Do("icon 11");

		var image = manager.SheepGetDialogPanel.transform.Find("Image_sheep").GetComponent<Image>();
		Assert.Equal("mecha_sheep", image.sprite.name);
		Assert.Equal(0f, image.color.r + image.color.g + image.color.b);
		Assert.Equal("まだゲットしていません", SceneTests.Shown(manager, "Text_explanation"));
		Assert.Equal("???", SceneTests.Shown(manager, "Text_type"));
	}
}
