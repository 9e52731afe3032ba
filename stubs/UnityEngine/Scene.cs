/*
 * Stand-in for the Unity engine, which can't run here (this is not Unity): the scene's object model.
 * GameObjects with their components and transforms, Instantiate and Destroy, as far as the game calls
 * them. Templates made by Engine.Prefab are not live: not updated, not found, not hit.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal bool destroyed;
		string objectName;

		public virtual string name { get { return this.objectName; } set { this.objectName = value; } }

		public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

		public static GameObject Instantiate(GameObject original)
		{
			var copy = Engine.Copy(original);
			copy.name = original.name + "(Clone)";
			Engine.Awake(copy);
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Instantiate(original);
			// Position and rotation are set after Awake here, so Awake sees the template's
			// position. Unity sets them before Awake.
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Destroy takes effect at once here, even mid-frame, and stops the object's coroutines.
		/// Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject gameObject)
			{
				gameObject.transform.parent?.children.Remove(gameObject.transform);
				Engine.Remove(gameObject);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
				Engine.Remove(component);
			}
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			var found = new List<T>();
			foreach (var obj in Engine.objects)
			{
				var component = obj.GetComponent<T>();
				if (component && obj.live && obj.activeInHierarchy) { found.Add(component); }
			}
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool prefab;

		public Transform transform { get; internal set; }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); } }
		internal bool live { get { return !this.destroyed && (this.transform.parent == null ? !this.prefab : this.transform.parent.gameObject.live); } }

		public GameObject(string name)
		{
			this.name = name;
			this.AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		/// <summary>A RectTransform among the types takes the place of the Transform.</summary>
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (var type in components) { this.AddComponent(type); }
		}

		/// <summary>
		/// No OnEnable or OnDisable is called here, unlike in Unity.
		/// </summary>
		public void SetActive(bool value) { this.activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)this.AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			if (component is Transform transform)
			{
				this.components.Remove(this.transform);
				this.transform = transform;
			}
			this.components.Add(component);
			if (component is MonoBehaviour behaviour) { Engine.Attach(behaviour); }
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in this.components)
			{
				if (component is T found) { return found; }
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(obj => obj.name == name && obj.live && obj.activeInHierarchy);
		}

		public void SendMessage(string methodName)
		{
			foreach (var component in this.components.ToArray())
			{
				component.GetType().GetMethod(methodName, Methods)?.Invoke(component, null);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return this.gameObject.transform; } }
		public override string name { get { return this.gameObject.name; } set { this.gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return this.gameObject.GetComponent<T>(); }

		internal virtual Component CopyFor(GameObject owner)
		{
			var copy = (Component)this.MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	/// <summary>World position is the parent's position plus localPosition (no parent scale or rotation).</summary>
	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;

		public Transform parent { get; private set; }

		public Vector3 position
		{
			get { return this.parent == null ? this.localPosition : this.parent.position + this.localPosition; }
			set { this.localPosition = this.parent == null ? value : value - this.parent.position; }
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var world = this.position;
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
			if (worldPositionStays) { this.position = world; }
		}

		/// <summary>
		/// Only a direct child with exactly that name is found. Unlike Unity, a slash-separated
		/// path is not followed.
		/// </summary>
		public Transform Find(string name) { return this.children.Find(child => child.name == name); }

		/// <summary>
		/// This adds to localPosition along world axes and ignores rotation. Unity's default moves
		/// along the object's own axes.
		/// </summary>
		public void Translate(float x, float y, float z) { this.localPosition = this.localPosition + new Vector3(x, y, z); }

		internal override Component CopyFor(GameObject owner)
		{
			var copy = (Transform)base.CopyFor(owner);
			copy.parent = null;
			copy.children = new List<Transform>();
			return copy;
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}
}
