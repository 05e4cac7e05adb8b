// A plain stand-in for the Unity engine, written from what the game's scripts call: objects,
// components, the hierarchy, messages and Instantiate. Not Unity's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		public string name;
		internal bool destroyed;

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other && this == other; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return name; }

		/// <summary>
		/// Only a GameObject can be cloned here, a component original failing the cast, where Unity
		/// copies a component's GameObject; the clone also keeps the original's name, where Unity
		/// adds "(Clone)".
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var map = new Dictionary<Object, Object>();
			var clone = ((GameObject)(Object)original).CopyTree(null, map);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, (Component)pair.Value, map);
			Engine.Wake(clone);
			return (T)(Object)clone;
		}

		// Public and [SerializeField] fields of the game's scripts, every field of engine components;
		// references into the original hierarchy point at the clone's counterparts.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (t.Assembly == typeof(Object).Assembly || Serialized(f))
						f.SetValue(to, Remap(f.GetValue(from), map));
		}

		internal static bool Serialized(FieldInfo f)
		{
			return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o)
				return map.TryGetValue(o, out var n) ? n : o;
			if (!(v is IList list))
				return v;
			var copy = v is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(v.GetType());
			for (int i = 0; i < list.Count; i++)
				if (copy is Array) copy[i] = Remap(list[i], map); else copy.Add(Remap(list[i], map));
			return copy;
		}

		/// <summary>
		/// Only GameObjects are destroyed, and at once: a component passed here is ignored, while
		/// Unity removes either kind, and only after the current frame's updates.
		/// </summary>
		public static void Destroy(Object o)
		{
			var go = o as GameObject;
			if (go == null || go.destroyed)
				return;
			go.Sleep();
			go.transform.Detach();
			foreach (var g in go.Tree().ToList())
			{
				foreach (var c in g.components.ToList())
				{
					if (c.awake) c.Send("OnDestroy");
					c.destroyed = true;
					Engine.Forget(c);
				}
				g.destroyed = true;
				Engine.objects.Remove(g);
			}
		}

		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool self = true;
		internal bool asset;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && !asset && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in r.types)
					if (!components.Any(t.IsInstanceOfType))
						AddComponent(t);
			var c = Attach((Component)Activator.CreateInstance(type, true));
			// As the engine's serializer does, no serialized list or array field is left null.
			foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (Serialized(f) && f.GetValue(c) == null && typeof(IList).IsAssignableFrom(f.FieldType))
					f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			Engine.Wake(c);
			return c;
		}

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SetActive(bool value)
		{
			if (self == value)
				return;
			if (!value)
				Sleep();
			self = value;
			if (value)
				Engine.Wake(this);
		}

		// Sends OnDisable to what stops being active, and ends its coroutines.
		internal void Sleep()
		{
			if (!activeInHierarchy)
				return;
			var gone = Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToList();
			self = false;
			foreach (var c in gone)
			{
				Engine.routines.RemoveAll(r => r.owner == c);
				if (c is Behaviour b && b.enabled && c.awake)
					b.Switch(false);
			}
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var g in child.gameObject.Tree())
					yield return g;
		}

		internal GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(name) { tag = tag, layer = layer, self = self };
			map[this] = go;
			map[transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localScale = transform.localScale;
			if (parent != null)
				go.transform.Attach(parent);
			foreach (var c in components.Where(c => !(c is Transform)))
				map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in transform.children)
				child.gameObject.CopyTree(go.transform, map);
			return go;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag no active object carries gives null, even one that is not defined, unlike
			// Unity, which throws for an undefined tag.
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// A message with no receiver is silently ignored here; Unity by default logs an error.
		/// </summary>
		public void SendMessage(string method)
		{
			foreach (var c in components.ToList())
				if (c is MonoBehaviour && activeInHierarchy)
					c.Send(method);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal bool awake;
		internal bool started;

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// A message by name, private methods too; an exception in it is reported and play goes on.
		internal void Send(string method, object arg = null)
		{
			if (destroyed)
				return;
			var key = (GetType(), method);
			if (!methods.TryGetValue(key, out var m))
				methods[key] = m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return;
			try
			{
				m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Engine.errors.Add(e.InnerException);
				Console.Error.WriteLine(e.InnerException.GetType().Name + " in " + GetType().Name + "." + method + ": " + e.InnerException.Message);
			}
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awake && gameObject.activeInHierarchy)
					Switch(value);
			}
		}

		internal void Switch(bool on)
		{
			if (on) OnEngineEnable(); else OnEngineDisable();
			Send(on ? "OnEnable" : "OnDisable");
		}

		internal virtual void OnEngineEnable() { }
		internal virtual void OnEngineDisable() { }
	}

	public class MonoBehaviour : Behaviour
	{
		public void InvokeRepeating(string method, float delay, float rate)
		{
			Engine.invokes.Add(new Engine.Timer { owner = this, method = method, due = Engine.time + delay, rate = rate });
		}

		public void CancelInvoke(string method)
		{
			Engine.invokes.RemoveAll(t => t.owner == this && t.method == method);
		}

		/// <summary>
		/// Returns nothing and takes no method name, unlike Unity's, which returns the Coroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			var r = new Engine.Routine { owner = this, steps = routine };
			Engine.routines.Add(r);
			Engine.Resume(r);
		}
	}

	public class Transform : Component
	{
		public Transform parent { get; private set; }
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set { localPosition = parent == null ? value : Vector3.Unscale(value - parent.position, parent.lossyScale); }
		}

		/// <summary>
		/// Always the world x axis, as this stub has no rotation; in Unity it turns with the
		/// object.
		/// </summary>
		public Vector3 right { get { return new Vector3(1, 0, 0); } }

		// Keeps the world position and scale, as the engine does by default.
		public void SetParent(Transform p)
		{
			var at = position;
			var scale = lossyScale;
			Detach();
			if (p != null)
				Attach(p);
			position = at;
			localScale = parent == null ? scale : Vector3.Unscale(scale, parent.lossyScale);
		}

		internal void Attach(Transform p)
		{
			parent = p;
			p.children.Add(this);
		}

		internal void Detach()
		{
			if (parent != null)
				parent.children.Remove(this);
			parent = null;
		}

		public Transform FindChild(string name)
		{
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type[] types;
		public RequireComponent(Type type) { types = new[] { type }; }
		public RequireComponent(Type type, Type type2) { types = new[] { type, type2 }; }
		public RequireComponent(Type type, Type type2, Type type3) { types = new[] { type, type2, type3 }; }
	}
}
