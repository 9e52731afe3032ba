/*
 * The start: plays the engine's part for the Main scene. It builds the scene, runs its first frame,
 * then runs one command a line from standard input until the input ends:
 *   wait S, tap X Y, click NAME, icon N, slider NAME V, show (see README).
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public static class Program
{
	public static void Main()
	{
		// Building before the first Step means every Start runs on frame one with the manager's
		// fields already set.
		MainScene.Build();
		Engine.Step();
		string line;
		// The loop ends when ReadLine returns null at the end of input.
		while ((line = Console.ReadLine()) != null) { Do(line); }
	}

	public static void Do(string line)
	{
		// Runs of spaces count as one, so a blank line does nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) { return; }
		try
		{
			switch (words[0])
			{
				// This steps whole frames until game time has moved on by S, so wait 1 gives 60
				// steps of 1/60 s.
				case "wait": Engine.Run(Number(words[1])); break;
				case "tap": Tap(Number(words[1]), Number(words[2])); break;
				// Find only reaches live, active objects. A missing object gives null, and the
				// resulting NullReferenceException is caught below.
				case "click": GameObject.Find(words[1]).GetComponent<Button>().onClick.Invoke(); break;
				// Icons are numbered from 1, so icon 1 presses SheepIcon[0].
				case "icon": GlobalVariables.SheepIcon[int.Parse(words[1]) - 1].GetComponent<Button>().onClick.Invoke(); break;
				case "slider": GameObject.Find(words[1]).GetComponent<Slider>().value = Number(words[2]); break;
				case "show": Show(); break;
				default: Console.WriteLine("unknown command: " + line); break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is NullReferenceException)
		{
			// Only a missing word, an unparsable number or a missing object is caught here. Any
			// other exception still ends the run.
			Console.WriteLine("cannot run: " + line);
		}
	}

	/// <summary>
	/// Using the invariant culture means 0.5 parses the same under any locale.
	/// </summary>
	static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

	/// <summary>Holds the mouse down for one frame at the world point, then lets go.</summary>
	static void Tap(float x, float y)
	{
		// The main camera converts world to screen. With the camera at (0, 0, -10) and 1280 × 720
		// pixels, tap 0 0 becomes (640, 360).
		Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0f));
		Input.leftButtonHeld = true;
		// The button is held for exactly one frame, so an Update that polls
		// Input.GetMouseButton(0) sees the press once.
		Engine.Step();
		Input.leftButtonHeld = false;
	}

	static void Show()
	{
		var manager = GlobalVariables.Manager;
		var numeric = manager.TextNumberNumeric.transform;
		Console.WriteLine("counter: " + numeric.Find("Text_number_numeric").GetComponent<TextMeshProUGUI>().text
			+ " -> " + numeric.Find("Text_number_numeric2").GetComponent<TextMeshProUGUI>().text);
		Console.WriteLine("reader: " + manager.TextReader.GetComponent<Text>().text);
		// In this scene only sheep carry a BoxCollider2D. Templates are not live, so only sheep in
		// the field are listed.
		foreach (var sheep in UnityEngine.Object.FindObjectsOfType<BoxCollider2D>())
		{
			Console.WriteLine("sheep: " + sheep.name + " " + sheep.transform.position);
		}

		var panel = manager.SheepGetDialogPanel.transform;
		var image = panel.Find("Image_sheep").GetComponent<Image>();
		int stars = 0;
		// A star counts only if its sprite is named star, so the total runs from 0 to 7.
		for (int n = 1; n <= 7; n++) { stars += SpriteName(panel.Find("Image_star" + n).GetComponent<Image>()) == "star" ? 1 : 0; }
		Console.WriteLine("dialog: " + (panel.gameObject.activeSelf ? "shown" : "hidden")
			+ " | " + panel.Find("Text_file_no").GetComponent<Text>().text
			+ " | " + panel.Find("Text_type").GetComponent<Text>().text
			+ " | " + panel.Find("Text_explanation").GetComponent<Text>().text
			+ " | " + SpriteName(image) + " " + image.color + " | stars " + stars);
		Console.WriteLine("key-invalid panel: " + (manager.KeyInvalidPanel.activeSelf ? "shown" : "hidden"));
		Console.WriteLine("list x: " + manager.ListContentsObject.transform.localPosition.x.ToString("F2", CultureInfo.InvariantCulture));
		foreach (var icon in GlobalVariables.SheepIcon)
		{
			var iconImage = icon.transform.Find("Image").GetComponent<Image>();
			Console.WriteLine("icon " + icon.transform.Find("Text").GetComponent<Text>().text + ": " + SpriteName(iconImage)
				+ " " + iconImage.color + " on " + icon.GetComponent<Image>().color);
		}
		var particle = manager.SheepGetParticle;
		Console.WriteLine("particle: " + (particle.activeSelf ? "shown " : "hidden ") + particle.transform.position);
		// If no scene has been requested, this prints none.
		Console.WriteLine("scene asked for: " + (SceneManager.requestedScene ?? "none"));
	}

	static string SpriteName(Image image) { return image.sprite == null ? "none" : image.sprite.name; }
}
