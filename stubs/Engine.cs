// Stand-in for the Unity player loop and its static services (Time, Input, Application,
// PlayerPrefs, Physics, Debug, Screen, Cursor, QualitySettings): not the real engine. Engine holds
// what Unity lacks and the host or a test needs: scene builders, frames, input, the ad and store
// answers, and a clean start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Advertisements;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator steps;
			internal string method;
			internal float at, repeat;
			internal int frame;
		}

		/// <summary>
		/// Scene builders by name; LoadLevel runs one.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		/// <summary>
		/// Keys (KeyCode names), mouse buttons ("Mouse0") and input buttons ("Fire1") held down.
		/// </summary>
		public static HashSet<string> held = new HashSet<string>();
		public static bool quit;
		public static bool adsReady = true;
		public static ShowResult adResult = ShowResult.Finished;
		/// <summary>
		/// The store's catalogue: price strings by product id.
		/// </summary>
		public static Dictionary<string, string> prices = new Dictionary<string, string>();

		internal static HashSet<string> down = new HashSet<string>();
		internal static string pending;
		static HashSet<string> last = new HashSet<string>();
		static bool loading;
		static int frame;
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// One frame: time, input edges, Start, triggers, Update, invokes and coroutines, LateUpdate,
		/// then a pending scene load.
		/// </summary>
		public static void Frame(float dt)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += dt;
			down = new HashSet<string>(held.Except(last));
			foreach (Behaviour b in Live()) if (b.isOn && !b.started) { b.started = true; Call(b, "Start"); }
			Physics.Triggers();
			foreach (Behaviour b in Live()) if (b.isOn) Call(b, "Update");
			foreach (Routine r in routines.ToArray()) Step(r);
			foreach (Behaviour b in Live()) if (b.isOn) Call(b, "LateUpdate");
			last = new HashSet<string>(held);
			if (pending != null) Load();
		}

		/// <summary>
		/// Destroys everything and sets time back to 0, for a clean start.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) Object.Destroy(g);
			routines.Clear();
			held.Clear();
			last.Clear();
			Time.time = Time.realtimeSinceStartup = 0;
			Time.timeScale = 1;
			quit = false;
			pending = null;
			adsReady = true;
			adResult = ShowResult.Finished;
		}

		static Behaviour[] Live()
		{
			return objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>().Where(b => b.isOn).ToArray();
		}

		static void Load()
		{
			string scene = pending;
			pending = null;
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && !g.keep) Object.Destroy(g);
			Application.loadedLevelName = scene;
			loading = true;
			try { scenes[scene](); }
			finally { loading = false; }
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && g.activeSelf) Activate(g, true);
		}

		internal static void Wake(GameObject g)
		{
			if (g.activeInHierarchy) Activate(g, true);
		}

		/// <summary>
		/// Awake and OnEnable, or OnDisable, down an object's active hierarchy; nothing while a
		/// scene builder runs.
		/// </summary>
		internal static void Activate(GameObject g, bool on)
		{
			if (loading) return;
			foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
				if (!b.destroyed && g.activeInHierarchy == on) Switch(b, on);
			foreach (Transform child in g.transform)
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		internal static void Switch(Behaviour b, bool on)
		{
			if (on && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake");
			}
			on = on && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy;
			if (b.isOn == on) return;
			b.isOn = on;
			Call(b, on ? "OnEnable" : "OnDisable");
		}

		/// <summary>
		/// Calls the most derived method of that name, public or private, as Unity's messages do.
		/// </summary>
		internal static void Call(Component c, string name, params object[] args)
		{
			if (!methods.TryGetValue((c.GetType(), name), out MethodInfo m))
			{
				for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[(c.GetType(), name)] = m;
			}
			if (m == null || c.destroyed) return;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : args); }
			// As in Unity, an exception in a script is logged and the frame goes on.
			catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
		}

		internal static void Schedule(MonoBehaviour owner, string method, float time, float repeat)
		{
			routines.Add(new Routine { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}

		/// <summary>
		/// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
		/// </summary>
		internal static void Resume(Routine r)
		{
			routines.Remove(r);
			if (!r.steps.MoveNext()) return;
			r.at = Time.time + ((r.steps.Current as WaitForSeconds)?.seconds ?? 0);
			r.frame = frame;
			routines.Add(r);
		}

		static void Step(Routine r)
		{
			if (!r.owner || (r.steps != null && !r.owner.gameObject.activeInHierarchy))
				routines.Remove(r);
			else if (r.frame < frame && r.at <= Time.time)
			{
				if (r.steps != null) Resume(r);
				else
				{
					if (r.repeat < 0) routines.Remove(r);
					r.at += r.repeat;
					Call(r.owner, r.method);
				}
			}
		}

		/// <summary>
		/// A deep copy: every object field or element that points inside the original points to the
		/// copy's counterpart.
		/// </summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(original, parent, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
			g.transform.Attach(parent);
			g.transform.localPosition = original.transform.localPosition;
			g.transform.localRotation = original.transform.localRotation;
			g.transform.localScale = original.transform.localScale;
			map[original] = g;
			map[original.transform] = g.transform;
			foreach (Component c in original.components)
			{
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.go = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in original.transform) CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			if (from is Behaviour b) ((Behaviour)to)._enabled = b._enabled;
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsValueType) return v;
			if (map.TryGetValue(v, out object mapped) || v is Object) return mapped ?? v;
			if (v is Delegate d) return d.Target == null ? d : Delegate.CreateDelegate(d.GetType(), CopyValue(d.Target, map), d.Method);
			if (v is Array a)
			{
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			object copy = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
			map[v] = copy;
			for (Type t = v.GetType(); t != null; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(copy, CopyValue(f.GetValue(v), map));
			return copy;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode
	{
		Escape,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
		JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
		JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key.ToString()); }
		public static bool GetMouseButton(int button) { return Engine.held.Contains("Mouse" + button); }
		public static bool GetButton(string buttonName) { return Engine.held.Contains(buttonName); }
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, LinuxPlayer, Android, IPhonePlayer }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isEditor { get { return false; } }

		/// <summary>
		/// Loads at the end of the frame: every object not kept by DontDestroyOnLoad goes.
		/// </summary>
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static bool CanStreamedLevelBeLoaded(string levelName) { return Engine.scenes.ContainsKey(levelName); }
		public static void OpenURL(string url) { Debug.Log("Open URL: " + url); }

		public static void Quit()
		{
			PlayerPrefs.Save();
			Engine.quit = true;
		}
	}

	/// <summary>
	/// Kept in memory; loaded from and saved to one file under the user's config folder.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "runner", "prefs"); } }

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs != null) return prefs;
				prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string[] p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')))
						prefs[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : float.Parse(p[2], CultureInfo.InvariantCulture);
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value; }
		public static void SetFloat(string key, float value) { Prefs[key] = value; }
		public static void DeleteAll() { Prefs.Clear(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
			File.WriteAllLines(FilePath, Prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : "f") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/// <summary>
	/// Colliders are spheres at their transforms.
	/// </summary>
	public static class Physics
	{
		/// <summary>
		/// The nearest collider whose sphere the ray enters within maxDistance.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			foreach (CapsuleCollider c in Object.FindObjectsOfType<CapsuleCollider>().Where(c => c.enabled))
			{
				Vector3 o = origin - c.transform.position;
				float b = Vector3.Dot(o, d), disc = b * b - Vector3.Dot(o, o) + c.radius * c.radius;
				float t = -b - MathF.Sqrt(disc);
				if (disc >= 0 && t >= 0 && t <= maxDistance)
				{
					maxDistance = t;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider;
		}

		/// <summary>
		/// OnTriggerStay on both objects of every overlapping pair of a trigger and another collider.
		/// </summary>
		internal static void Triggers()
		{
			CapsuleCollider[] all = Object.FindObjectsOfType<CapsuleCollider>();
			foreach (CapsuleCollider a in all.Where(c => c.isTrigger))
				foreach (CapsuleCollider b in all.Where(c => !c.isTrigger && c.gameObject != a.gameObject))
					if (Live(a) && Live(b) && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
					{
						Send(a.gameObject, b);
						if (Live(a)) Send(b.gameObject, a);
					}
		}

		static void Send(GameObject g, Collider other)
		{
			foreach (Component c in g.components.ToArray()) Engine.Call(c, "OnTriggerStay", other);
		}

		static bool Live(Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen
	{
		public static bool fullScreen = true;
	}

	public enum CursorLockMode { None }

	public static class Cursor
	{
		public static bool visible;
		public static CursorLockMode lockState;
	}

	public static class QualitySettings
	{
		static int level = 5;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
	}
}
