/*
 * Stand-in for the Unity engine (not Unity): logging, saved settings, input, the orthographic camera,
 * 2D hit tests, sprites, sound and animators, as far as the game calls them. Resources loads from the
 * placeholder files in Resources/ beside the built assemblies; sound is only printed, never heard.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("Log: " + message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { Console.WriteLine("Warning: " + string.Format(format, args)); }
		public static void LogErrorFormat(string format, params object[] args) { Console.WriteLine("Error: " + string.Format(format, args)); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out var value) ? value : defaultValue; }
		public static void Save() { }
	}

	/// <summary>The host sets the left button and the pointer's screen position.</summary>
	public static class Input
	{
		public static bool leftButtonHeld;
		public static Vector3 mousePosition { get; set; }

		public static bool GetMouseButton(int button) { return button == 0 && leftButtonHeld; }
	}

	/// <summary>An orthographic camera looking down z; Camera.main is the first live one.</summary>
	public sealed class Camera : Component
	{
		public float orthographicSize = 5f;
		public int pixelWidth = 1280;
		public int pixelHeight = 720;

		public static Camera main
		{
			get
			{
				var obj = Engine.objects.Find(o => o.GetComponent<Camera>() && o.live && o.activeInHierarchy);
				return obj ? obj.GetComponent<Camera>() : null;
			}
		}

		float halfWidth { get { return this.orthographicSize * this.pixelWidth / this.pixelHeight; } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = this.transform.position;
			return new Vector3(p.x + (v.x * 2f - 1f) * this.halfWidth, p.y + (v.y * 2f - 1f) * this.orthographicSize, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			var p = this.transform.position;
			return new Vector3((w.x - p.x) / this.halfWidth / 2f + 0.5f, (w.y - p.y) / this.orthographicSize / 2f + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return this.ViewportToWorldPoint(new Vector3(s.x / this.pixelWidth, s.y / this.pixelHeight, s.z)); }

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var v = this.WorldToViewportPoint(w);
			return new Vector3(v.x * this.pixelWidth, v.y * this.pixelHeight, v.z);
		}
	}

	public static class Physics2D
	{
		/// <summary>The live, active collider under the point, else null.</summary>
		public static Collider2D OverlapPoint(Vector2 point)
		{
			foreach (var obj in Engine.objects)
			{
				var collider = obj.GetComponent<Collider2D>();
				if (collider && obj.live && obj.activeInHierarchy && collider.Contains(point)) { return collider; }
			}
			return null;
		}
	}

	public abstract class Collider2D : Component
	{
		internal abstract bool Contains(Vector2 point);
	}

	/// <summary>A box of size × localScale around its transform's position.</summary>
	public sealed class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override bool Contains(Vector2 point)
		{
			var centre = this.transform.position;
			var scale = this.transform.localScale;
			return Math.Abs(point.x - centre.x) <= Math.Abs(this.size.x * scale.x) / 2f
				&& Math.Abs(point.y - centre.y) <= Math.Abs(this.size.y * scale.y) / 2f;
		}
	}

	public sealed class SpriteRenderer : Component
	{
		public Vector2 size = new Vector2(1f, 1f);

		public Bounds bounds
		{
			get
			{
				var scale = this.transform.localScale;
				return new Bounds(new Vector3(this.size.x * scale.x, this.size.y * scale.y, 0f));
			}
		}
	}

	public static class Resources
	{
		/// <summary>Sprites from NAME.png, clips from NAME.wav; no such file gives null.</summary>
		public static T Load<T>(string path) where T : Object
		{
			var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) { return (T)(Object)new Sprite { name = path }; }
			if (typeof(T) == typeof(AudioClip) && File.Exists(file + ".wav")) { return (T)(Object)new AudioClip(path, File.ReadAllBytes(file + ".wav")); }
			return null;
		}
	}

	public sealed class Sprite : Object { }

	public sealed class AudioClip : Object
	{
		public float length { get; }

		/// <summary>The length is the WAV's data size over its byte rate.</summary>
		internal AudioClip(string name, byte[] wav)
		{
			this.name = name;
			int byteRate = 1;
			for (int at = 12; at + 8 <= wav.Length; at += 8 + BitConverter.ToInt32(wav, at + 4))
			{
				var chunk = Encoding.ASCII.GetString(wav, at, 4);
				if (chunk == "fmt ") { byteRate = BitConverter.ToInt32(wav, at + 16); }
				if (chunk == "data") { this.length = (float)BitConverter.ToInt32(wav, at + 4) / byteRate; }
			}
		}
	}

	/// <summary>Play prints the clip and pitch; isPlaying holds for the clip's length over the pitch.</summary>
	public sealed class AudioSource : Component
	{
		public AudioClip clip;
		public float pitch = 1f;
		double playingUntil;

		public bool isPlaying { get { return this.clip != null && Engine.now < this.playingUntil; } }

		public void Play()
		{
			if (this.clip == null) { return; }
			Console.WriteLine("Play: " + this.clip.name + " pitch " + this.pitch.ToString("0.###", CultureInfo.InvariantCulture));
			this.playingUntil = Engine.now + this.clip.length / this.pitch;
		}
	}

	/// <summary>Nothing is drawn, so playing a state does nothing.</summary>
	public sealed class Animator : Component
	{
		public void Rebind() { }
		public void Play(string stateName) { }
	}
}
