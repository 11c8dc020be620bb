// Stand-in for Unity's object model (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, RectTransform, coroutines and the attributes the scripts use. Plain, with Unity's semantics
// where the scripts rely on them; the frame itself is run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other ? this == other : o is null && !this;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => $"{name} ({GetType().Name})";

		/// <summary>
		/// Passing a component throws here, while Unity clones the component's whole GameObject and
		/// returns the copy's matching component; the same holds for the overload with position and
		/// rotation.
		/// </summary>
		public static Object Instantiate(Object original) =>
			original is GameObject g ? Host.Clone(g, g.transform.position, g.transform.rotation) : throw new ArgumentException("only GameObjects are cloned here");
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
			original is GameObject g ? Host.Clone(g, position, rotation) : throw new ArgumentException("only GameObjects are cloned here");
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj) Host.QueueDestroy(obj, t); }
		/// <summary>
		/// Unity applies this only to root GameObjects and warns when given a child; this stub
		/// instead marks the root of whatever object or component is passed, so a child keeps its
		/// whole hierarchy.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g) g.transform.root.gameObject.kept = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in Host.components.ToArray())
				if (type.IsInstanceOfType(c) && c && c.gameObject.activeInHierarchy) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene = true, kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; private set; }

		/// <summary>A RectTransform among the types makes this a UI object in screen pixels.</summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Host.Register(this);
			transform = (Transform)Host.Attach(this, Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
			foreach (Type t in types)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform?.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>An object activated for the first time gets Awake now and Start before its first Update.</summary>
		public void SetActive(bool value)
		{
			active = value;
			if (value) Host.AwakeTree(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}

		public T[] GetComponents<T>() => components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes<RequireComponent>(true))
				if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
			return Host.Attach(this, (Component)Activator.CreateInstance(type, true));
		}

		public void SendMessage(string methodName) => SendMessage(methodName, null);

		/// <summary>Calls the method on every script of this object that has it, private ones included.</summary>
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour mb && c) received |= Host.Call(mb, methodName, value);
			if (!received) Debug.LogError($"SendMessage {methodName} has no receiver!");
		}

		/// <summary>An active object by name, or by path "A/B/C" (a leading '/' starts at a root).</summary>
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject g in Host.objects.ToArray())
			{
				if (!g.activeInHierarchy || g.name != path[0] || (fromRoot && g.transform.parent != null)) continue;
				Transform t = g.transform;
				for (int i = 1; i < path.Length && t != null; i++)
				{
					t = t.FindChild(path[i]);
					if (t != null && !t.gameObject.activeInHierarchy) t = null;
				}
				if (t != null) return t.gameObject;
			}
			return null;
		}

		/// <summary>
		/// A tag that no object carries gives null here, and so does one that is not defined at
		/// all; Unity throws for an undefined tag. FindGameObjectsWithTag below likewise returns an
		/// empty array where Unity would throw.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Host.objects)
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Host.objects.FindAll(g => g.tag == tag && g.activeInHierarchy).ToArray();

		public Renderer renderer => GetComponent<Renderer>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Camera camera => GetComponent<Camera>();
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awoken, started;
		public GameObject gameObject => owner;
		public Transform transform => owner.transform;
		public override string name { get => owner.name; set => owner.name = value; }
		public string tag { get => owner.tag; set => owner.tag = value; }
		public T GetComponent<T>() => owner.GetComponent<T>();
		public Renderer renderer => owner.renderer;
		public Collider collider => owner.collider;
		public Rigidbody rigidbody => owner.rigidbody;
		public AudioSource audio => owner.audio;
		public Camera camera => owner.camera;

		/// <summary>Makes the copy's own state apart from the original's after Instantiate copied the fields.</summary>
		internal virtual void Cloned() { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Quaternion worldRotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = Vector3.one;

		/// <summary>World position; moving a transform moves its children with it.</summary>
		public Vector3 position
		{
			get => worldPosition;
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (Transform c in children) c.position += delta;
			}
		}

		/// <summary>World rotation; turning a transform turns its children about it.</summary>
		public Quaternion rotation
		{
			get => worldRotation;
			set
			{
				value = value.Normalized;
				Quaternion delta = value * Quaternion.Inverse(worldRotation);
				worldRotation = value;
				foreach (Transform c in children)
				{
					c.position = worldPosition + delta * (c.worldPosition - worldPosition);
					c.rotation = delta * c.worldRotation;
				}
			}
		}

		public Vector3 eulerAngles => worldRotation.eulerAngles;
		public Vector3 forward => worldRotation * Vector3.forward;
		public Vector3 right => worldRotation * Vector3.right;
		public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);
		public Transform root => parentTransform == null ? this : parentTransform.root;

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				if (value != null && value.gameObject.inScene != gameObject.inScene) Host.SetInScene(gameObject, value.gameObject.inScene);
			}
		}

		/// <summary>A direct child by name, inactive ones too.</summary>
		public Transform FindChild(string name) => children.Find(c => c && c.gameObject.name == name);
		public Vector3 TransformDirection(Vector3 direction) => worldRotation * direction;
		public void Translate(Vector3 translation) => position += worldRotation * translation;
		public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = worldRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - this.worldPosition;
			if (direction.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(direction);
		}
	}

	/// <summary>A UI transform: positions are screen pixels, anchored to the parent's position.</summary>
	public sealed class RectTransform : Transform
	{
		/// <summary>
		/// Unity measures anchoredPosition from the anchors and pivot inside the parent's
		/// rectangle; this stub measures it from the parent's position alone, and the setter keeps
		/// the current z.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get => position - (parent == null ? Vector3.zero : parent.position);
			set => position = new Vector3(value.x, value.y, position.z) + (parent == null ? Vector3.zero : new Vector3(parent.position.x, parent.position.y, 0));
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float until;
		internal Coroutine waitFor;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}
}
