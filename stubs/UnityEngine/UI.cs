/*
 * Stand-in for the Unity engine's UI (not Unity): events, buttons, images, texts and sliders, the
 * scene loader, and TextMeshPro's text, as far as the game calls them. Nothing is drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) { this.calls.Add(call); }
		public void Invoke() { foreach (var call in this.calls.ToArray()) { call(); } }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { this.calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (var call in this.calls.ToArray()) { call(arg0); } }
	}
}

namespace UnityEngine.UI
{
	/// <summary>A copy made by Instantiate gets its own, empty onClick.</summary>
	public sealed class Button : Component
	{
		public UnityEvent onClick = new UnityEvent();

		internal override Component CopyFor(GameObject owner)
		{
			var copy = (Button)base.CopyFor(owner);
			copy.onClick = new UnityEvent();
			return copy;
		}
	}

	public sealed class Image : Component
	{
		public Sprite sprite;
		public Color color = new Color(1f, 1f, 1f);
	}

	public sealed class Text : Component
	{
		public string text;
	}

	/// <summary>A change of value calls onValueChanged.</summary>
	public sealed class Slider : Component
	{
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		float current;

		public float value
		{
			get { return this.current; }
			set
			{
				if (this.current == value) { return; }
				this.current = value;
				this.onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are not written: it records and prints the scene asked for.</summary>
	public static class SceneManager
	{
		public static string requestedScene;

		public static void LoadScene(string sceneName)
		{
			requestedScene = sceneName;
			Console.WriteLine("LoadScene: " + sceneName);
		}
	}
}

namespace TMPro
{
	public sealed class TextMeshProUGUI : UnityEngine.Component
	{
		public string text;
	}
}
