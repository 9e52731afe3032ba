/*
 * Builds the Main scene's objects in code, as the scene would hold them (scenes are not written
 * here), and points the GameManager's fields at them. The tests build this very scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Creates the Main scene's objects in code, hands them to a new GameManager and returns it. Plain
/// objects are live at once and can be found by name. ListItemPrefab, AudioSourceSheep and the
/// seventeen sheep are made with Engine.Prefab, so they stay inert until Instantiate copies them.
/// The helpers below parent children in place, size the clouds, and give each sheep a hit box and a
/// SheepController with its speed.
/// </summary>
public static class MainScene
{
	public static GameManager Build()
	{
		new GameObject("Main Camera", typeof(Camera)).transform.position = new Vector3(0f, 0f, -10f);
		new GameObject("Canvas", typeof(Animator));

		// 図鑑パネル
		var panel = new GameObject("SheepGetDialogPanel");
		panel.transform.position = new Vector3(0f, 0.5f, 0f);
		// This is an offset from the panel, so its world position is (0, 1.5, 0).
		Child(panel, "Image_sheep", typeof(Image)).transform.localPosition = new Vector3(0f, 1f, 0f);
		Child(panel, "Text_explanation", typeof(Text));
		Child(panel, "Text_type", typeof(Text));
		Child(panel, "Text_file_no", typeof(Text));
		// These are the seven stars Image_star1 to Image_star7. The show command counts the ones
		// whose sprite is named star.
		for (int n = 1; n <= 7; n++) { Child(panel, "Image_star" + n, typeof(Image)); }

		var keyInvalidPanel = new GameObject("KeyInvalidPanel");
		// The panel is inactive from the start, so GameObject.Find cannot reach it and only the
		// manager's reference can show it.
		keyInvalidPanel.SetActive(false);

		var numeric = new GameObject("TextNumberNumeric", typeof(Animator));
		Child(numeric, "Text_number_numeric", typeof(TextMeshProUGUI));
		Child(numeric, "Text_number_numeric2", typeof(TextMeshProUGUI));

		// リスト：幅はsizeDelta.x
		var list = new GameObject("ListContentsObject", typeof(RectTransform));
		list.transform.position = new Vector3(0f, -4f, 0f);
		list.GetComponent<RectTransform>().sizeDelta = new Vector2(16f, 1.5f);
		// This is a template, not a live object, so Find, Update and hit tests skip it. List
		// entries are Instantiate copies, and each copy includes the children below.
		var listItem = Engine.Prefab("ListItemPrefab", typeof(Image), typeof(Button));
		Child(listItem, "Text", typeof(Text));
		Child(listItem, "Image", typeof(Image));
		Child(listItem, "Glow");

		// AddComponent runs GameManager's Awake at once because this object is live, so Awake
		// still sees the fields below unset. Program.Main fills them all before the first
		// Engine.Step calls Start.
		var manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.SheepGetDialogPanel = panel;
		manager.KeyInvalidPanel = keyInvalidPanel;
		// The buttons are live objects, so the click command finds them by these names.
		manager.CloseButton = new GameObject("CloseButton", typeof(Button));
		manager.HomeButton = new GameObject("HomeButton", typeof(Button));
		manager.MenuLeftArrowButton = new GameObject("MenuLeftArrowButton", typeof(Button));
		manager.MenuRightArrowButton = new GameObject("MenuRightArrowButton", typeof(Button));
		manager.TextReader = new GameObject("TextReader", typeof(Text), typeof(Animator));
		manager.TextNumberNumeric = numeric;
		manager.ListContentsObject = list;
		manager.ListItemPrefab = listItem;
		manager.AudioSourceSheep = Engine.Prefab("AudioSourceSheep", typeof(AudioSource));
		manager.SheepGetParticle = new GameObject("SheepGetParticle");

		// 空の雲
		manager.Cloud1 = Cloud("Cloud1", -6f, 4f);
		manager.Cloud2 = Cloud("Cloud2", -2f, 3.5f);
		manager.Cloud3 = Cloud("Cloud3", 2f, 4.2f);
		manager.Cloud4 = Cloud("Cloud4", 6f, 3.8f);
		// A speed of -1 moves the cloud sheep left at one unit a second.
		manager.CloudSheep = Sheep("cloud_sheep", -1f, typeof(SpriteRenderer));
		manager.CloudSheep.GetComponent<SpriteRenderer>().size = new Vector2(2f, 1.5f);

		// ひつじのプレハブ：名前の頭で種類が決まる。速さはワールド単位／秒
		manager.SheepObjectNormal = Sheep("normal_sheep", 2f);
		manager.SheepObjectClone = Sheep("clone_sheep", 2f);
		manager.SheepObjectBlack = Sheep("black_sheep", 2f);
		manager.SheepObjectGray = Sheep("gray_sheep", 2f);
		manager.SheepObjectPink = Sheep("pink_sheep", 2f * 1.8f);
		manager.SheepObjectFemale = Sheep("female_sheep", 2f);
		manager.SheepObjectChild = Sheep("child_sheep", 2f);
		manager.SheepObjectBig = Sheep("big_sheep", 2f);
		manager.SheepObjectMonster = Sheep("monster_sheep", 2f);
		manager.SheepObjectTall = Sheep("tall_sheep", 2f);
		manager.SheepObjectNaked = Sheep("naked_sheep", 2f);
		manager.SheepObjectMecha = Sheep("mecha_sheep", 2f);
		manager.SheepObjectSpeed = Sheep("speed_sheep", 6f);
		manager.SheepObjectSphere = Sheep("sphere_sheep", 2f);
		manager.SheepObjectStealth = Sheep("stealth_sheep", 2f);
		manager.SheepObjectSSR = Sheep("SSR_sheep", 2f);

		// 設定スライダー：値の変更でOnSliderChangedを呼ぶ
		foreach (var name in new[] { "Slider_voice_speed", "Slider_voice_onoff" })
		{
			var slider = new GameObject(name, typeof(Slider), typeof(SliderManager));
			var sliderManager = slider.GetComponent<SliderManager>();
			// OnSliderChanged receives no argument, so the new value is not passed on. Each loop
			// pass captures its own sliderManager, so each slider calls its own.
			slider.GetComponent<Slider>().onValueChanged.AddListener(value => sliderManager.OnSliderChanged());
		}
		return manager;
	}

	static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		var child = new GameObject(name, components);
		// Passing false keeps localPosition at zero, so the child starts exactly on its parent.
		child.transform.SetParent(parent.transform, false);
		return child;
	}

	static GameObject Cloud(string name, float x, float y)
	{
		var cloud = new GameObject(name, typeof(SpriteRenderer));
		cloud.GetComponent<SpriteRenderer>().size = new Vector2(4f, 2f);
		cloud.transform.position = new Vector3(x, y, 0f);
		return cloud;
	}

	static GameObject Sheep(string name, float speed, params Type[] components)
	{
		var sheep = Engine.Prefab(name, components);
		// A tap must land inside this 1.5 × 1.2 box to hit the sheep. Its half width, 0.75 at
		// scale 1, is how SheepController tells when the back edge has left the view.
		sheep.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1.2f);
		// Instantiate copies each component field by field, so the speed set here carries over to
		// every copy.
		sheep.AddComponent<SheepController>().speed = speed;
		return sheep;
	}
}
