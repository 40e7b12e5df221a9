// Stand-in for the Unity player's frame loop: keeps the scene's objects, runs the lifecycle messages in
// Unity's order (Awake, OnEnable, Start before the first Update, Update, invokes, coroutines,
// LateUpdate, OnGUI, end-of-frame Destroy), and OnApplicationQuit. The host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class PlayerLoop
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		/// <summary>The fixed time a frame takes.</summary>
		public static float frameTime = 1f / 30f;
		public static int frameCount { get; private set; }

		/// <summary>Clears the scene, the clock and the per-run state (for a fresh start).</summary>
		public static void Reset()
		{
			objects.Clear();
			pendingDestroy.Clear();
			frameCount = 0;
			Time.time = 0;
			Time.deltaTime = frameTime;
			Application.isQuitting = false;
			Input.Clear();
			Resources.ClearCache();
		}

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static List<GameObject> AllObjects() { return new List<GameObject>(objects); }
		public static GameObject[] Roots()
		{
			return objects.FindAll(o => !o.destroyed && o.transform.parent == null).ToArray();
		}

		internal static Component Create(Type type)
		{
			return (Component)Activator.CreateInstance(type, true);
		}

		static IEnumerable<MonoBehaviour> Scripts(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) yield return mb;
			}
		}

		/// <summary>A script added to, or brought in with, an active object: Awake, then OnEnable.</summary>
		internal static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			if (!mb.awoken) { mb.awoken = true; Messages.Engine(mb, "Awake"); }
			if (mb.enabled && mb.gameObject.activeInHierarchy && !mb.destroyed) Messages.Engine(mb, "OnEnable");
		}

		/// <summary>An object became active in the hierarchy: its scripts and those below wake.</summary>
		internal static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in Scripts(go))
			{
				if (!go.activeInHierarchy) return;
				Wake(mb);
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject);
		}

		/// <summary>An object left the hierarchy's active part: OnDisable below it, coroutines stop.</summary>
		internal static void Deactivate(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Deactivate(child.gameObject);
			foreach (MonoBehaviour mb in Scripts(go))
			{
				foreach (Coroutine co in mb.coroutines) co.done = true;
				if (mb.awoken && mb.enabled) Messages.Engine(mb, "OnDisable");
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (!mb.awoken) { Wake(mb); return; }
			Messages.Engine(mb, enabled ? "OnEnable" : "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy && !go.isAsset) Deactivate(go);
				DestroyTree(go);
				if ((object)go.transform.parent != null) go.transform.SetParentLocal(null);
				return;
			}
			Component c = obj as Component;
			// Destroying a Transform here destroys its whole object; Unity refuses to destroy a
			// Transform component and logs an error instead.
			if (c is Transform) { DestroyNow(c.gameObject); return; }
			if (c != null)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Messages.Engine(mb, "OnDisable");
				if (mb != null && mb.awoken) Messages.Engine(mb, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			foreach (MonoBehaviour mb in Scripts(go))
				if (mb.awoken) Messages.Engine(mb, "OnDestroy");
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine(routine);
			if (routine == null) { co.done = true; return co; }
			owner.coroutines.Add(co);
			Step(co);
			return co;
		}

		/// <summary>Runs a coroutine until it yields something to wait for.</summary>
		static void Step(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				else co.resumeAt = Time.time;
				return;
			}
		}

		static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		/// <summary>Runs one frame of frameTime seconds.</summary>
		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = frameTime;
			Time.time += frameTime;
			List<MonoBehaviour> all = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy) all.AddRange(Scripts(go));

			foreach (MonoBehaviour mb in all)
				if (Running(mb) && !mb.started)
				{
					mb.started = true;
					object r = Messages.Engine(mb, "Start");
					if (r is IEnumerator) StartCoroutine(mb, (IEnumerator)r);
				}
			foreach (MonoBehaviour mb in all) if (Running(mb) && mb.started) Messages.Engine(mb, "Update");
			RunInvokes();
			RunCoroutines();
			Tick();
			foreach (MonoBehaviour mb in all) if (Running(mb) && mb.started) Messages.Engine(mb, "LateUpdate");
			// an input pass, then a repaint pass that shows its result, as Unity's events do
			for (int pass = 0; pass < 2; pass++)
			{
				GUI.BeginPass();
				foreach (MonoBehaviour mb in all) if (Running(mb) && mb.started && Messages.Has(mb, "OnGUI")) { GUI.changed = false; Messages.Engine(mb, "OnGUI"); }
				GUI.EndPass();
			}
			RunDestroys();
			Input.EndFrame();
		}

		public static void Frames(int n) { for (int i = 0; i < n && !Application.isQuitting; i++) Frame(); }

		static void Tick()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is ITicking && !c.destroyed) ((ITicking)c).Tick(Time.deltaTime);
		}

		static void RunInvokes()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour mb in Scripts(go))
				{
					foreach (MonoBehaviour.PendingInvoke inv in mb.invokes.ToArray())
					{
						if (inv.at > Time.time + 1e-4f || !mb.invokes.Contains(inv) || mb.destroyed) continue;
						if (inv.repeat > 0) inv.at += inv.repeat; else mb.invokes.Remove(inv);
						Messages.CallByName(mb, inv.method, false, null);
					}
				}
		}

		static void RunCoroutines()
		{
			foreach (GameObject go in objects.ToArray())
				foreach (MonoBehaviour mb in Scripts(go))
				{
					foreach (Coroutine co in mb.coroutines.ToArray())
					{
						if (co.done) continue;
						if (co.waitFor != null) { if (!co.waitFor.done) continue; co.waitFor = null; }
						else if (co.resumeAt > Time.time + 1e-4f) continue;
						Step(co);
					}
					mb.coroutines.RemoveAll(c => c.done);
				}
		}

		static void RunDestroys()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray())
				if (d.Value <= Time.time + 1e-4f)
				{
					pendingDestroy.Remove(d);
					DestroyNow(d.Key);
				}
		}

		/// <summary>Application.Quit: every script gets OnApplicationQuit, then the scene's objects are
		/// disabled and destroyed.</summary>
		internal static void Quit()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed)
					foreach (MonoBehaviour mb in Scripts(go)) Messages.Engine(mb, "OnApplicationQuit");
			Application.isQuitting = true;
			foreach (GameObject root in Roots()) if (!root.isAsset) DestroyNow(root);
		}
	}
}
