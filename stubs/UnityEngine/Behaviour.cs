/*
 * Stand-in for the Unity engine (not Unity): behaviours, coroutines and game time, and Engine, the
 * host's side of it, which steps frames and resets the scene. Awake runs when a behaviour comes to a
 * live object, Start before its first Update, Update each frame while it is active. A coroutine runs
 * to its first yield at once; WaitForSeconds waits game time, any other yield one frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, null, routine); }

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			var method = this.GetType().GetMethod(methodName, Methods);
			var args = method.GetParameters().Length == 0 ? null : new[] { value };
			return Engine.Start(this, methodName, (IEnumerator)method.Invoke(this, args));
		}

		public void StopCoroutine(string methodName)
		{
			foreach (var coroutine in Engine.coroutines.FindAll(c => c.owner == this && c.methodName == methodName))
			{
				Engine.Stop(coroutine);
			}
		}

		internal void Call(string message) { this.GetType().GetMethod(message, Methods)?.Invoke(this, null); }

		internal override Component CopyFor(GameObject owner)
		{
			var copy = (MonoBehaviour)base.CopyFor(owner);
			copy.started = false;
			return copy;
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string methodName;
		internal IEnumerator routine;
		internal double resumeAt;
		internal int frame;
		internal bool stopped;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public static class Time
	{
		public static float time { get { return (float)Engine.now; } }
		public static float deltaTime { get; internal set; }
	}

	/// <summary>The host's part: steps frames of game time and clears the scene.</summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static double now;
		internal static int frame;

		/// <summary>Makes a template (a prefab): never live, only copied by Instantiate.</summary>
		public static GameObject Prefab(string name, params Type[] components)
		{
			var template = new GameObject(name) { prefab = true };
			foreach (var type in components) { template.AddComponent(type); }
			return template;
		}

		/// <summary>Runs one frame: Start where due, every Update, then the coroutines that are due.</summary>
		public static void Step()
		{
			// Each frame here is exactly 1/60 s of game time. In Unity, deltaTime follows the real
			// frame time.
			Time.deltaTime = FrameTime;
			now += FrameTime;
			frame++;
			var running = behaviours.FindAll(b => !b.destroyed && b.gameObject.live && b.gameObject.activeInHierarchy);
			foreach (var behaviour in running)
			{
				if (!behaviour.started && !behaviour.destroyed)
				{
					behaviour.started = true;
					behaviour.Call("Start");
				}
			}
			foreach (var behaviour in running)
			{
				if (!behaviour.destroyed) { behaviour.Call("Update"); }
			}
			foreach (var coroutine in coroutines.ToArray())
			{
				if (!coroutine.stopped && coroutine.frame != frame && now >= coroutine.resumeAt - 1e-6) { Advance(coroutine); }
			}
		}

		public static void Run(float seconds)
		{
			for (double end = now + seconds - 1e-6; now < end; ) { Step(); }
		}

		public static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			now = 0;
			frame = 0;
			PlayerPrefs.ints.Clear();
			Input.leftButtonHeld = false;
			SceneManagement.SceneManager.requestedScene = null;
		}

		internal static void Attach(MonoBehaviour behaviour)
		{
			behaviours.Add(behaviour);
			// Here Awake runs on any live object, even an inactive one. Unity waits until the
			// object is first active.
			if (behaviour.gameObject.live) { behaviour.Call("Awake"); }
		}

		internal static GameObject Copy(GameObject original)
		{
			var copy = new GameObject(original.name);
			copy.components.Clear();
			foreach (var component in original.components)
			{
				var part = component.CopyFor(copy);
				copy.components.Add(part);
				if (part is Transform transform) { copy.transform = transform; }
			}
			copy.SetActive(original.activeSelf);
			foreach (var child in original.transform.children)
			{
				Copy(child.gameObject).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		internal static void Awake(GameObject obj)
		{
			foreach (var component in obj.components)
			{
				if (component is MonoBehaviour behaviour) { Attach(behaviour); }
			}
			foreach (var child in obj.transform.children) { Awake(child.gameObject); }
		}

		internal static void Remove(GameObject obj)
		{
			obj.destroyed = true;
			objects.Remove(obj);
			foreach (var component in obj.components) { Remove(component); }
			foreach (var child in obj.transform.children) { Remove(child.gameObject); }
		}

		internal static void Remove(Component component)
		{
			component.destroyed = true;
			if (component is MonoBehaviour behaviour)
			{
				behaviours.Remove(behaviour);
				foreach (var coroutine in coroutines.FindAll(c => c.owner == behaviour)) { Stop(coroutine); }
			}
		}

		internal static Coroutine Start(MonoBehaviour owner, string methodName, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, methodName = methodName, routine = routine };
			coroutines.Add(coroutine);
			Advance(coroutine);
			return coroutine;
		}

		internal static void Stop(Coroutine coroutine)
		{
			coroutine.stopped = true;
			coroutines.Remove(coroutine);
		}

		static void Advance(Coroutine coroutine)
		{
			coroutine.frame = frame;
			if (!coroutine.routine.MoveNext())
			{
				Stop(coroutine);
				return;
			}
			// Here WaitForEndOfFrame and WaitForFixedUpdate just wait one frame. Unity resumes
			// them at the end of the same frame or at the next physics step.
			coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? now + wait.seconds : now;
		}
	}
}
