// Stand-in for the Unity engine (UnityEngine.Object, GameObject, Component, Behaviour, MonoBehaviour):
// plain objects that the game's scripts build against; Host runs their lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, DontSave = 52 }

	public class Object
	{
		internal bool destroyed;
		string name_;
		/// <summary>
		/// The flags are only stored. HideFlags.DontSave does not keep an object through a level
		/// load here, as it does in Unity; only DontDestroyOnLoad keeps one.
		/// </summary>
		public HideFlags hideFlags;

		public virtual string name { get { return name_ ?? ""; } set { name_ = value; } }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }
		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone.Copy(original, position, rotation); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t)
		{
			if (obj)
				Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
			// Called on a child, this keeps the child's whole root. Unity instead warns that
			// DontDestroyOnLoad works only for root objects and keeps nothing.
			if (go)
				go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject go in Host.objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T)
							return (T)(Object)c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf_ = true, kept;
		/// <summary>
		/// Any string is taken as a tag here, and FindGameObjectsWithTag gives an empty array for
		/// an unknown one. Unity throws for a tag that is not defined in the tag manager.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			AddInternal(new Transform());
			Host.objects.Add(this);
			Host.Refresh(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelf_; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelf_ == value)
				return;
			activeSelf_ = value;
			Host.Refresh(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type)) {
				if (!type.IsInstanceOfType(transform))
					transform.ReplaceWith((Transform)Activator.CreateInstance(type, true));
				return transform;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Clone.InitSerializedFields(c);
			AddInternal(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null)
					AddComponent(r.type);
			Host.Refresh(this);
			return c;
		}

		internal void AddInternal(Component c)
		{
			c.gameObject_ = this;
			components.Add(c);
			if (c is MonoBehaviour)
				Host.behaviours.Add((MonoBehaviour)c);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Host.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject gameObject_;
		public GameObject gameObject { get { return gameObject_; } }
		public override string name { get { return gameObject_.name; } set { gameObject_.name = value; } }
		public Transform transform { get { return gameObject_.transform; } }
		public string tag { get { return gameObject_.tag; } set { gameObject_.tag = value; } }
		public T GetComponent<T>() { return gameObject_.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject_.GetComponent(type); }
		public bool CompareTag(string t) { return gameObject_.tag == t; }
	}

	public class Behaviour : Component
	{
		internal bool enabled_ = true;
		public bool enabled
		{
			get { return enabled_; }
			set { if (enabled_ != value) { enabled_ = value; Host.Refresh(gameObject_); } }
		}
		public bool isActiveAndEnabled { get { return enabled_ && gameObject_.activeInHierarchy; } }
	}

	/// <summary>
	/// Host resumes a routine that yields anything other than WaitForSeconds on the next frame. So
	/// yielding a Coroutine does not wait for it to finish, as it does in Unity.
	/// </summary>
	public class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float resumeTime;
		internal int resumeFrame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, onEnableCalled, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			if (Host.FindMethod(GetType(), methodName) == null) {
				Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				return;
			}
			Host.invokes.Add(new Host.Invocation { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { Host.invokes.RemoveAll(i => i.target == this); }
		public void CancelInvoke(string methodName) { Host.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

		// Runs to the first yield at once; Host resumes it each frame after Update.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { routine = routine, owner = this };
			Host.coroutines.Add(c);
			Host.Step(c);
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { Host.coroutines.RemoveAll(c => c.owner == this && c.routine == routine); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
