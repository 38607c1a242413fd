// Stand-in for the Unity engine (UnityEngine): only what the game's scripts, the other stand-ins and the
// example call. No renderer and no physics solver; Engine.Play is the frame loop that the host drives.
// What a player would see or hear is printed, one short line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Destruction happens at once here, including children and components, unlike Unity, which
		/// delays it until the end of the current frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			if (o is GameObject go)
			{
				foreach (GameObject child in Engine.objects.Where(g => g.transform.parent == go.transform).ToList()) Destroy(child);
				go.components.ForEach(c => c.destroyed = true);
				Engine.objects.Remove(go);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Makes an empty object and copies no components or children, unlike Unity, which
			// clones the original along with them.
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Console.WriteLine(copy.name + " appears at " + position);
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			Component[] found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value != active) Console.WriteLine((value ? "shown " : "hidden ") + name);
			active = value;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInParent<T>() where T : Component { return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>Calls the method on every behaviour of the object that has it, enabled or not.</summary>
		public void SendMessage(string methodName, object value)
		{
			// A message that no behaviour handles is dropped quietly here, whereas Unity by
			// default logs an error when nothing receives it.
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList()) behaviour.Call(methodName, value);
		}

		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() where T : Component { return gameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public static void print(object message) { Console.WriteLine(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Delayed(methodName, time, repeatRate)); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Call(methodName)); }
		public void StartCoroutine(IEnumerator routine) { Engine.Resume(this, routine); }

		IEnumerator Delayed(string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
			while (repeatRate > 0)
			{
				yield return new WaitForSeconds(repeatRate);
				Call(methodName);
			}
		}

		internal object Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
		}
	}

	/// <summary>The engine's frame loop, the part that the host calls: Play runs fixed frames of 1/50 s.</summary>
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at, long frame)> routines = new List<(MonoBehaviour, IEnumerator, double, long)>();
		internal static double now;
		internal static string nextScene;
		static long frame;

		public static void Play(float seconds)
		{
			for (int i = Math.Max(1, (int)Math.Round(seconds * 50)); i > 0; i--) Frame();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext()) routines.Add((owner, routine, now + ((routine.Current as WaitForSeconds)?.seconds ?? 0), frame));
		}

		static void Frame()
		{
			frame++;
			Time.deltaTime = 0.02f * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> all = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			// Awake runs on the first frame after the object exists, whereas Unity calls it as
			// soon as the component is added to an active object.
			foreach (MonoBehaviour b in all.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
			foreach (MonoBehaviour b in all)
			{
				if (!b || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) { b.started = true; b.Call("Start"); }
				if (b) b.Call("Update");
			}
			foreach (var r in routines.ToList())
			{
				if (!r.owner) routines.Remove(r);
				else if (now >= r.at && frame > r.frame) { routines.Remove(r); Resume(r.owner, r.routine); }
			}
			if (nextScene == null) return;
			string scene = nextScene;
			nextScene = null;
			objects.Where(g => g.transform.parent == null).ToList().ForEach(Object.Destroy);
			Application.loadedLevelName = scene;
			Console.WriteLine("scene " + scene);
			Application.sceneBuilder(scene);
		}
	}

	public static class Application
	{
		public static string loadedLevelName;
		/// <summary>Set by the host: builds the objects of the named scene.</summary>
		public static Action<string> sceneBuilder;
		public static void LoadLevel(string name) { Engine.nextScene = name; }
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime;
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public class WaitForSeconds
	{
		public readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Prefs live only in memory for this process, unlike Unity, which saves them to disk.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : this; } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})"); }
	}

	/// <summary>A rotation kept as Euler angles in degrees.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion LookRotation(Vector3 forward)
		{
			double degrees = 180 / Math.PI, flat = Math.Sqrt(forward.x * forward.x + forward.z * forward.z);
			return new Quaternion { eulerAngles = new Vector3((float)(-Math.Atan2(forward.y, flat) * degrees), (float)(Math.Atan2(forward.x, forward.z) * degrees), 0) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			Vector3 from = a.eulerAngles, to = b.eulerAngles;
			t = Math.Clamp(t, 0, 1);
			return new Quaternion { eulerAngles = new Vector3(Turn(from.x, to.x, t), Turn(from.y, to.y, t), Turn(from.z, to.z, t)) };
		}

		static float Turn(float from, float to, float t) { return from + (((to - from) % 360 + 540) % 360 - 180) * t; }
	}

	/// <summary>Position relative to the parent; rotation is kept in world space.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion rotation;

		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 p = position; parentTransform = value; position = p; }
		}

		public Vector3 position
		{
			// The parent's rotation and scale are ignored, so world position is the parent's
			// position plus the offset. Unity also rotates and scales that offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation.eulerAngles = value; } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
	}

	public enum RigidbodyConstraints { None = 0, FreezeRotationX = 1, FreezeRotationZ = 2, FreezeAll = 255 }
	public enum RigidbodyInterpolation { None, Interpolate }

	public class Rigidbody : Component
	{
		public float mass = 1;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		/// <summary>No physics solver here, so the force moves nothing.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier) { }
	}

	public class Collider : Component { }

	public class Collision
	{
		public GameObject gameObject;
	}

	public class Joint : Component
	{
		public float breakForce = float.PositiveInfinity, breakTorque = float.PositiveInfinity;
	}

	public class FixedJoint : Joint { }
	public class ConfigurableJoint : Joint { }

	public class CharacterController : Collider
	{
		/// <summary>
		/// Moves by the full motion with no collision checks, unlike Unity's CharacterController,
		/// which stops at colliders.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; }
	}

	public class Animator : Behaviour
	{
		public string lastTrigger;
		public void SetTrigger(string name) { lastTrigger = name; }
	}

	public class AudioSource : Behaviour
	{
		public void Play() { Console.WriteLine("sound " + name); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play(bool withChildren) { isPlaying = true; }
		public void Stop(bool withChildren) { isPlaying = false; }
	}

	public class Material : Object
	{
		public int renderQueue;
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.FirstOrDefault(); } }
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public RequireComponent(Type type) { }
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour { }

	public class Text : Behaviour
	{
		public string text;
	}
}
