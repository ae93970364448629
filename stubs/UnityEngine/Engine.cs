// Stand-in for the part of the Unity player that the host drives: the loaded scene, message methods
// (Awake, OnEnable, Start, Update, OnGUI, OnDisable), coroutines, deferred destruction and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.UI;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int startFrame = frameCount;

			internal bool Step() { return body.MoveNext(); }
		}

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static bool loading;
		internal static int pendingLevel = -1;
		internal static bool quitRequested;
		internal static int frameCount;
		internal static bool sceneLoaded;
		static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		internal static void Call(MonoBehaviour b, string message)
		{
			MethodInfo m;
			var key = Tuple.Create(b.GetType(), message);
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					m = t.GetMethod(message, Any | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			// The return value is dropped, so a message method written as an IEnumerator, such as
			// Start, never runs its body here; Unity runs it as a coroutine.
			if (m != null) Guard(() => m.Invoke(b, null));
		}

		// As in the player, a script's exception is logged and the frame goes on.
		internal static void Guard(Action call)
		{
			try { call(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
			}
		}

		// Sends Awake, OnEnable and OnDisable to what this object's and its children's activation changed.
		internal static void Refresh(GameObject go)
		{
			if (loading || go.destroyed) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				var b = c as Behaviour;
				if (b == null || b.destroyed) continue;
				if (active && !b.awoken)
				{
					b.awoken = true;
					if (b is MonoBehaviour) Call((MonoBehaviour)b, "Awake");
				}
				if (active && b.enabled && !b.live)
				{
					b.live = true;
					b.BecameLive();
					if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnEnable");
				}
				else if (!(active && b.enabled)) Disable(b);
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Disable(Behaviour b)
		{
			if (!b.live) return;
			b.live = false;
			if (b is MonoBehaviour) Call((MonoBehaviour)b, "OnDisable");
		}

		static void Collect(Transform t, List<MonoBehaviour> into)
		{
			foreach (Component c in t.gameObject.components)
				if (c is MonoBehaviour && ((MonoBehaviour)c).live) into.Add((MonoBehaviour)c);
			foreach (Transform child in t.children) Collect(child, into);
		}

		static List<MonoBehaviour> Live()
		{
			var all = new List<MonoBehaviour>();
			foreach (GameObject go in roots.ToArray()) Collect(go.transform, all);
			return all;
		}

		internal static void LoadScene(int index)
		{
			foreach (GameObject go in roots.ToArray()) go.DestroyNow();
			roots.Clear();
			routines.Clear();
			destroyQueue.Clear();
			EventSystems.EventSystem.selected = null;
			Application.loadedLevel = index;
			loading = true;
			try { scenes[index].Value(); }
			finally { loading = false; }
			foreach (GameObject go in roots.ToArray()) Refresh(go);
			Application.Loaded();
			sceneLoaded = true;
		}

		// One frame: Start where due, Update, the coroutines, OnGUI, then what Destroy and LoadLevel asked for.
		internal static void Frame(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			if (Input.GetKeyDown(KeyCode.Return)) EventSystems.EventSystem.Submit();
			List<MonoBehaviour> live = Live();
			foreach (MonoBehaviour b in live)
				if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (b.live) Call(b, "Update");
			foreach (Routine r in routines.ToArray())
			{
				if (r.startFrame == frameCount) continue;
				bool more = false;
				// Each step waits exactly one frame, whatever the routine yields; Unity honours
				// WaitForSeconds and similar yield instructions.
				if (r.owner && r.owner.gameObject.activeInHierarchy) Guard(() => more = r.Step());
				if (!more) routines.Remove(r);
			}
			// Called once per frame in this stub; Unity calls OnGUI once per GUI event, so at
			// least twice a frame.
			foreach (MonoBehaviour b in Live()) Call(b, "OnGUI");
			foreach (Object o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
			}
		}
	}
}
