// Stand-in for the Unity 4 engine's scene objects (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour) and the small types the scripts name. Engine.cs drives them frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>False for null and for a destroyed object, as in Unity.</summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return a ? ReferenceEquals(a, b) : !b; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void Destroy(Object o) { Engine.destroying.Add(o); }

		/// <summary>
		/// This stub only clones GameObjects, and any other Object throws InvalidCastException.
		/// Unity also accepts a component and clones its whole object.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Copy((GameObject)original); }

		internal Object Clone() { return (Object)MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) { active = value; }

		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.FindAll(type.IsInstanceOfType).ToArray(); }

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			component.name = name;
			components.Add(component);
			return component;
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		/// <summary>
		/// A tag that no object carries gives an empty array here, unlike Unity, which throws for a
		/// tag that is not defined. FindGameObjectWithTag then gives null.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

		public void SendMessage(string method) { Engine.Send(new[] { this }, method, null, true); }

		public void SendMessageUpwards(string method, object value = null)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent)
				chain.Add(t.gameObject);
			Engine.Send(chain, method, value, true);
		}

		public void BroadcastMessage(string method, SendMessageOptions options)
		{
			Engine.Send(Family(), method, null, options == SendMessageOptions.RequireReceiver);
		}

		/// <summary>This object and all below it.</summary>
		internal IEnumerable<GameObject> Family()
		{
			return new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Family()));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void BroadcastMessage(string method, SendMessageOptions options) { gameObject.BroadcastMessage(method, options); }
	}

	/// <summary>Position and rotation follow the parent's; scale is the object's own.</summary>
	public sealed class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Quaternion local = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the local values.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			// Unity's parent setter keeps the world position, rotation and scale. This stub keeps
			// the local ones, so the world pose jumps.
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
			}
		}

		public Quaternion localRotation { get { return local; } set { local = value.normalized; } }
		public Vector3 localEulerAngles { get { return local.eulerAngles; } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? local : parent.rotation * local; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		/// <summary>Turns about the object's own axes.</summary>
		public void Rotate(Vector3 eulerAngles) { localRotation = local * Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
		public void Rotate(Vector3 axis, float angle) { localRotation = local * Quaternion.AngleAxis(angle, axis); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine_Auto(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		/// <summary>Calls the method after time seconds, then every repeatRate seconds, in scaled time.</summary>
		public void InvokeRepeating(string method, float time, float repeatRate) { Engine.Repeat(this, method, time, repeatRate); }

		public static void print(object message) { Console.WriteLine(message); }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent adds nothing else, unlike Unity, which also adds
		/// the required component.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public enum KeyCode { None = 0, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	public struct RaycastHit { }
}
