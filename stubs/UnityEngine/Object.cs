// Stand-in for UnityEngine.Object, GameObject, Component, Behaviour and MonoBehaviour: objects, components,
// activation, message methods, coroutines, Instantiate and a Destroy that takes effect at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal string objectName = string.Empty;
		[NonSerialized] internal bool destroyed;

		public string name
		{
			get { return this is Component ? ((Component)this).gameObject.objectName : objectName; }
			set { if (this is Component) ((Component)this).gameObject.objectName = value; else objectName = value; }
		}

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return Alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ? this == (Object)o : (o == null && !Alive(this)); }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return name; }

		public static void Destroy(Object o)
		{
			if (Alive(o)) Engine.destroyQueue.Add(o);
		}

		public static void DestroyImmediate(Object o)
		{
			if (!Alive(o)) return;
			if (o is GameObject) ((GameObject)o).DestroyNow();
			else if (o is Component) ((Component)o).DestroyNow();
			else o.destroyed = true;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		public static Object Instantiate(Object original)
		{
			// Anything other than a GameObject or component fails this cast and throws, whereas
			// Unity also clones objects such as materials.
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			foreach (var pair in map)
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			Engine.Refresh(clone);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			// The copy keeps the source's name; Unity appends (Clone) to the root copy's name.
			var go = new GameObject(source.objectName, false);
			go.activeSelf = source.activeSelf;
			go.tag = source.tag;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(copy);
				map[c] = copy;
			}
			if (parent != null) go.transform.Attach(parent);
			else Engine.roots.Add(go);
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue(to, Remap(f.GetValue(from), map));
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			if (value is Object[])
			{
				var array = (Array)((Array)value).Clone();
				for (int i = 0; i < array.Length; i++) array.SetValue(Remap(array.GetValue(i), map), i);
				return array;
			}
			if (value is Delegate)
			{
				var d = (Delegate)value;
				if (d.Target is Object && map.TryGetValue((Object)d.Target, out mapped)) return Delegate.CreateDelegate(d.GetType(), mapped, d.Method);
				return d;
			}
			if (value is UnityEventBase)
			{
				var e = ((UnityEventBase)value).Copy();
				for (int i = 0; i < e.calls.Count; i++) e.calls[i] = (Delegate)Remap(e.calls[i], map);
				return e;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool isAsset;
		[NonSerialized] Transform myTransform;
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			objectName = name;
			activeSelf = true;
			// Every object gets a RectTransform in this stub, where Unity gives a plain Transform
			// to objects that are not UI.
			myTransform = new RectTransform();
			Attach(myTransform);
			if (register) Engine.roots.Add(this);
		}

		public Transform transform { get { return myTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !activeSelf) return false;
				Transform p = myTransform.parent;
				return p == null ? !isAsset : p.gameObject.activeInHierarchy;
			}
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			activeSelf = value;
			Engine.Refresh(this);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (c.GetType().Name == type && !c.destroyed) return c;
			return null;
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in myTransform.children)
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = myTransform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			// Objects with no matching method are skipped silently; with its default options Unity
			// logs an error when nothing receives the message.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, methodName);
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			var go = new GameObject(type.ToString());
			go.AddComponent<Renderer>().material = new Material(Shader.Find("Standard"));
			return go;
		}

		internal void DestroyNow()
		{
			if (destroyed) return;
			bool wasActive = activeInHierarchy;
			activeSelf = false;
			if (wasActive) Engine.Refresh(this);
			foreach (Transform child in myTransform.children.ToArray()) child.gameObject.DestroyNow();
			// Components are only flagged; no OnDestroy message is sent, though Unity sends one.
			foreach (Component c in components) c.destroyed = true;
			if (myTransform.parent != null) myTransform.parent.children.Remove(myTransform);
			Engine.roots.Remove(this);
			destroyed = true;
		}
	}

	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public Component GetComponentInChildren(Type type) { return owner.GetComponentInChildren(type); }
		public Component GetComponentInParent(Type type) { return owner.GetComponentInParent(type); }

		internal virtual void DestroyNow()
		{
			if (this is Behaviour) Engine.Disable((Behaviour)this);
			owner.components.Remove(this);
			destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool live;
		[NonSerialized] internal bool started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (owner != null) Engine.Refresh(owner);
			}
		}

		internal virtual void BecameLive() { }
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var step = new Engine.Routine { owner = this, body = routine };
			// Runs to the first yield even on an inactive object, where Unity refuses to start the
			// coroutine and logs an error.
			if (step.Step()) Engine.routines.Add(step);
			return new Coroutine();
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
