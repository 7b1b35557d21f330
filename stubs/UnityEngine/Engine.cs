// Stand-in for the rest of the Unity engine that the scripts use: time, input, saved prefs, logging,
// levels, attributes, plain physics, and records of audio, animation, camera, rendering and the leaderboard.
// Nothing is drawn or heard; each component keeps what the scripts set so that they and the tests can read it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime = 1 / 60f, time, timeScale = 1;
	}

	public enum KeyCode { None, UpArrow, DownArrow }

	public static class Input
	{
		public static Vector3 mousePosition { get { return Host.mousePosition; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseButton && !Host.mouseButtonLastFrame; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !Host.mouseButton && Host.mouseButtonLastFrame; }
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
	}

	// Typed values in memory; a read of a key stored as another type gives the default.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Write("" + message); }
		public static void LogError(object message) { Write("Error: " + message); }
		public static void LogException(Exception e)
		{
			Host.exceptions.Add(e.ToString());
			Write("Exception: " + e);
		}
		static void Write(string s)
		{
			Host.log.Add(s);
			Host.output(s);
		}
	}

	public static class Application
	{
		public static int loadedLevel { get { return Host.sceneIndex; } }
		// Loads at the end of the frame, as Unity does.
		public static void LoadLevel(int index) { Host.levelToLoad = index; }
		public static void LoadLevel(string name)
		{
			if (Host.SceneIndex(name) < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded: it is not in the build settings.");
			else
				LoadLevel(Host.SceneIndex(name));
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
	public sealed class HideInInspector : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	// Plain physics: box colliders that are not rotated, and a ground at y = 0.
	public class Collider : Component
	{
		static int ids;
		internal readonly int id = ++ids;
		internal bool enabled_ = true;
		public bool isTrigger;
		public Collider() { Host.colliders.Add(this); }
		public bool enabled { get { return enabled_; } set { enabled_ = value; } }
		internal virtual bool Takes { get { return enabled_ && !destroyed && gameObject.activeInHierarchy; } }
		internal virtual Vector3 Center { get { return Vector3.zero; } }
		internal virtual Vector3 Size { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return new Bounds(transform.TransformPoint(Center), Vector3.Scale(Size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))));
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return size; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public bool detectCollisions = true, isGrounded;
		internal override bool Takes { get { return detectCollisions && base.Takes; } }
		internal override Vector3 Center { get { return center; } }
		internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }

		// Moves the object; a move that would take it below the ground stops on it.
		public void Move(Vector3 motion)
		{
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0;
			if (isGrounded)
				p.y = 0;
			transform.position = p;
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 angularVelocity;
		public float maxAngularVelocity = 7;
		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 v = angularVelocity + transform.rotation * torque * Time.deltaTime;
			angularVelocity = v.magnitude > maxAngularVelocity ? v * (maxAngularVelocity / v.magnitude) : v;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip, lastOneShot;
		public float volume = 1;
		public bool mute, isPlaying;
		bool paused;
		public void Play() { isPlaying = true; paused = false; }
		public void Stop() { isPlaying = paused = false; }
		public void Pause() { paused = isPlaying; isPlaying = false; }
		public void UnPause() { isPlaying = isPlaying || paused; paused = false; }
		public void PlayOneShot(AudioClip c) { lastOneShot = c; }
	}

	// Legacy Animation: Play makes the named clip the playing one.
	public class Animation : Behaviour
	{
		public string playing = "";
		public bool Play(string animation) { playing = animation; return true; }
		public void Stop(string animation) { if (playing == animation) playing = ""; }
		public void Stop() { playing = ""; }
		public bool IsPlaying(string animation) { return playing == animation; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public float speed = 1;
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		// The active camera tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					Camera c = go.GetComponent<Camera>();
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}
	}

	public class Texture : Object { }
	public class Sprite : Object { }

	public class Shader : Object
	{
		internal static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		static readonly List<string> ids = new List<string>();
		// Only a shader that the host has added by name is found.
		public static Shader Find(string name) { Shader s; return known.TryGetValue(name, out s) ? s : null; }
		public static int PropertyToID(string name)
		{
			if (!ids.Contains(name))
				ids.Add(name);
			return ids.IndexOf(name);
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		readonly Dictionary<int, Vector4> vectors = new Dictionary<int, Vector4>();
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) : this(source.shader) { mainTexture = source.mainTexture; }
		public void SetVector(string name, Vector4 value) { vectors[Shader.PropertyToID(name)] = value; }
		public Vector4 GetVector(string name) { Vector4 v; vectors.TryGetValue(Shader.PropertyToID(name), out v); return v; }
		public void SetFloat(int id, float value) { floats[id] = value; }
		public void SetFloat(string name, float value) { SetFloat(Shader.PropertyToID(name), value); }
		public float GetFloat(string name) { float v; floats.TryGetValue(Shader.PropertyToID(name), out v); return v; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public bool enabled = true;
		bool ownMaterial;
		// As in Unity, the first read makes this renderer its own copy of the shared material.
		public Material material
		{
			get
			{
				if (!ownMaterial && sharedMaterial != null) {
					sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
					ownMaterial = true;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownMaterial = true; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	// Stand-in for the leaderboard (sign-in service) behind Unity's Social API: it keeps the best score
	// reported to each board in memory and answers true; showing the boards writes them to the log.
	public static class Social
	{
		internal static readonly Dictionary<string, long> best = new Dictionary<string, long>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			long old;
			if (!best.TryGetValue(board, out old) || score > old)
				best[board] = score;
			Debug.Log("Leaderboard " + board + ": reported " + score);
			if (callback != null)
				callback(true);
		}
		public static void ShowLeaderboardUI()
		{
			foreach (KeyValuePair<string, long> b in best)
				Debug.Log("Leaderboard " + b.Key + ": best " + b.Value);
			Debug.Log("Leaderboard shown");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts name this namespace but call nothing in it; levels load through Application.LoadLevel.
	public static class SceneManager { }
}
