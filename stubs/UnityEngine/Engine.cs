// Stand-in for the Unity 4 player loop, which is not Unity API: it builds the registered scenes and drives the
// scripts' messages frame by frame (Awake, Main, Start, Update, coroutines, InvokeRepeating, triggers,
// SendMessage, Destroy, Instantiate, LoadLevel). The start (example/) registers the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public float wake; public int frame; }
		class Repeating { public MonoBehaviour owner; public string method; public float next, rate; }

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroying = new List<Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Repeating> repeating = new List<Repeating>();
		static readonly List<Action> later = new List<Action>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static int frame;
		internal static int pendingLevel = -1;
		public static bool quit;

		public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		/// <summary>A new run: clock and input at rest, then the given scene.</summary>
		public static void Boot(int level)
		{
			Time.time = 0;
			Time.timeScale = 1;
			Input.mouseButton = false;
			Input.horizontal = 0;
			Input.acceleration = Vector3.zero;
			Input.touchCount = 0;
			Input.keyDown = KeyCode.None;
			quit = false;
			later.Clear();
			destroying.Clear();
			pendingLevel = -1;
			Load(level);
		}

		/// <summary>Takes an object and those below it out of the scene, to stand as a prefab that Instantiate copies.</summary>
		public static GameObject Prefab(GameObject prefab)
		{
			foreach (GameObject o in prefab.Family())
				objects.Remove(o);
			return prefab;
		}

		/// <summary>The first object of that name in the scene, active ones first.</summary>
		public static GameObject Find(string name) { return objects.OrderBy(o => !o.activeInHierarchy).FirstOrDefault(o => o.name == name); }

		public static void Frame(float seconds)
		{
			frame++;
			List<Action> due = later.ToList();
			later.Clear();
			due.ForEach(a => a());
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.gameObject.activeInHierarchy)
				{
					Wake(b);
					if (b.enabled && !b.started)
					{
						b.started = true;
						Call(b, "Start", new object[0]);
					}
				}
			Triggers();
			foreach (MonoBehaviour b in Behaviours())
				if (b && b.gameObject.activeInHierarchy && b.enabled && b.started)
					Call(b, "Update", new object[0]);
			foreach (Routine r in routines.ToList())
				if (r.frame != frame && Time.time >= r.wake)
					Step(r);
			foreach (Repeating r in repeating.ToList())
				if (r.owner && Time.time >= r.next)
				{
					r.next += r.rate;
					Call(r.owner, r.method, new object[0]);
				}
			Input.keyDown = KeyCode.None;
			foreach (Object o in destroying.ToList())
				Kill(o);
			destroying.Clear();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				Load(level);
			}
		}

		static void Load(int level)
		{
			objects.ForEach(Mark);
			objects.Clear();
			routines.Clear();
			repeating.Clear();
			touching.Clear();
			Application.loadedLevel = level;
			Application.loadedLevelName = scenes[level].Key;
			Time.timeSinceLevelLoad = 0;
			Console.WriteLine("scene " + level + " \"" + scenes[level].Key + "\" loaded");
			scenes[level].Value();
			Behaviours().ForEach(Wake);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>Awake, then Main (UnityScript's top-level code), once, when the object is first active.</summary>
		static void Wake(MonoBehaviour b)
		{
			if (b.awoken)
				return;
			b.awoken = true;
			Call(b, "Awake", new object[0]);
			Call(b, "Main", new object[0]);
		}

		/// <summary>Calls the behaviour's method of that name, if it has one; one that returns IEnumerator runs as a coroutine.</summary>
		static bool Call(MonoBehaviour b, string name, object[] args)
		{
			string key = b.GetType().FullName + "." + name + args.Length;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethods(Members).FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= args.Length);
			if (m == null)
				return false;
			try
			{
				IEnumerator routine = m.Invoke(b, m.GetParameters().Length == 0 ? null : args) as IEnumerator;
				if (routine != null)
					StartCoroutine(b, routine);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException, b, name);
			}
			return true;
		}

		static void Report(Exception e, MonoBehaviour b, string name)
		{
			Console.WriteLine(e.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.Message);
		}

		/// <summary>Reaches the active objects among targets; a missing receiver is reported when one is required.</summary>
		internal static void Send(IEnumerable<GameObject> targets, string method, object value, bool require)
		{
			object[] args = value == null ? new object[0] : new[] { value };
			bool received = false;
			foreach (GameObject o in targets.Where(o => o.activeInHierarchy).ToList())
				foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
					received |= Call(b, method, args);
			if (!received && require)
				Console.WriteLine("SendMessage " + method + " has no receiver");
		}

		/// <summary>Runs to the first yield now; then resumes after Update, on the next frame or when WaitForSeconds has passed in scaled time.</summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) { Step(new Routine { owner = owner, body = body }); }

		static void Step(Routine r)
		{
			routines.Remove(r);
			if (!r.owner)
				return;
			try
			{
				if (!r.body.MoveNext())
					return;
			}
			catch (Exception e)
			{
				Report(e, r.owner, "coroutine");
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wake = Time.time + (wait == null ? 0 : wait.seconds);
			r.frame = frame;
			routines.Add(r);
		}

		internal static void Repeat(MonoBehaviour owner, string method, float time, float rate)
		{
			repeating.Add(new Repeating { owner = owner, method = method, next = Time.time + time, rate = rate });
		}

		internal static void Later(Action action) { later.Add(action); }

		/// <summary>OnTriggerEnter, then OnTriggerStay while they overlap, to both objects, when one of the two colliders is a trigger.</summary>
		static void Triggers()
		{
			List<Collider> all = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!(a.isTrigger || b.isTrigger) || !a || !b || !a.Overlaps(b))
						continue;
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					now.Add(pair);
					string message = touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter";
					Send(new[] { a.gameObject }, message, b, false);
					Send(new[] { b.gameObject }, message, a, false);
				}
			touching = now;
		}

		/// <summary>Copies the object with all below it; references inside the copy are pointed at the copy.</summary>
		internal static GameObject Copy(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Clone(original, null, map);
			copy.name += "(Clone)";
			foreach (Component c in map.Values.OfType<Component>().Where(c => !(c is Transform)))
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(Members | BindingFlags.DeclaredOnly))
					{
						Object value = f.GetValue(c) as Object, replacement;
						if (!ReferenceEquals(value, null) && map.TryGetValue(value, out replacement))
							f.SetValue(c, replacement);
					}
			copy.Family().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList().ForEach(Wake);
			return copy;
		}

		static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject o = new GameObject(original.name) { tag = original.tag, active = original.active };
			map[original] = o;
			map[original.transform] = o.transform;
			o.transform.parent = parent;
			o.transform.localPosition = original.transform.localPosition;
			o.transform.localRotation = original.transform.localRotation;
			o.transform.localScale = original.transform.localScale;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)c.Clone();
				copy.gameObject = o;
				MonoBehaviour b = copy as MonoBehaviour;
				if (!ReferenceEquals(b, null))
					b.awoken = b.started = false;
				o.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
				Clone(child.gameObject, o.transform, map);
			return o;
		}

		static void Mark(GameObject o)
		{
			o.destroyed = true;
			o.components.ForEach(c => c.destroyed = true);
		}

		/// <summary>Destroys a component, or an object with all below it.</summary>
		static void Kill(Object target)
		{
			GameObject o = target as GameObject;
			if (ReferenceEquals(o, null))
			{
				Component c = (Component)target;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (GameObject f in o.Family().ToList())
			{
				Mark(f);
				objects.Remove(f);
			}
			o.transform.parent = null;
		}
	}
}
