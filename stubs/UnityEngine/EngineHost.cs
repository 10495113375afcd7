// Stand-in for the Unity engine's host side (not a Unity API): the scene, the frame loop and script life cycle,
// and the interface a host program or test uses to build scenes, run frames, set input and send messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal sealed class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public float at, rate;
			public bool dead;
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		static readonly List<MonoBehaviour> pendingStarts = new List<MonoBehaviour>();
		static readonly Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo>();
		internal static int pendingLevel = -1;
		static int frame, fixedStep;
		static float fixedTime;
		static bool building;
		static string prefsPath = "playerprefs.txt";

		// Seconds of game time per frame.
		public static float FrameTime = 1f / 60f;
		// Builds the scene of the level index given; objects made while it runs get Awake/OnEnable when it ends.
		public static Action<int> SceneBuilder;

		public static string PrefsPath { get { return prefsPath; } set { prefsPath = value; PlayerPrefs.Unload(); } }
		public static bool IsEditor { get { return Application.isEditor; } set { Application.isEditor = value; } }
		public static bool QuitRequested { get { return Application.quitRequested; } }
		public static Vector3 MousePosition { get { return Input.mousePosition; } set { Input.mousePosition = value; } }

		// A fresh engine: no objects or prefabs, time 0, input cleared; PlayerPrefs are read again from PrefsPath.
		public static void Reset ()
		{
			foreach (GameObject go in scene) MarkDestroyed(go);
			foreach (KeyValuePair<string, GameObject> p in Resources.prefabs) MarkDestroyed(p.Value);
			scene.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear(); pendingStarts.Clear();
			Resources.prefabs.Clear(); Resources.placeholders.Clear();
			pendingLevel = -1; frame = 0; fixedStep = 0; fixedTime = 0f; building = false;
			SceneBuilder = null;
			Time.time = 0f; Time.deltaTime = 0f; Time.unscaledDeltaTime = 0f;
			Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f;
			Application.loadedLevel = 0; Application.isEditor = false; Application.quitRequested = false; Application.targetFrameRate = -1;
			Input.Reset();
			PlayerPrefs.Unload();
		}

		// A GameObject at "A/B/C" (missing parents are made; existing ones are used).
		public static GameObject CreateObject (string path, bool active = true)
		{
			string[] parts = path.Trim('/').Split('/');
			Transform parent = null;
			for (int i = 0; i < parts.Length; i++) {
				Transform next = null;
				if (i < parts.Length - 1) {
					if ((object)parent != null) next = parent.Find(parts[i]);
					else foreach (GameObject g in scene) if ((object)g.transform.parentField == null && g.name == parts[i]) { next = g.transform; break; }
				}
				if ((object)next == null) {
					GameObject go = new GameObject(parts[i]);
					if (i == parts.Length - 1) go.activeSelfField = active;
					next = go.transform;
					if ((object)parent != null) { next.parentField = parent; parent.children.Add(next); }
				}
				parent = next;
			}
			return parent.gameObject;
		}

		// The object leaves the scene (its scripts get OnDisable) and is served by Resources.Load(resourcePath);
		// its own active flag is kept, so its copies are active when it is.
		public static void RegisterPrefab (string resourcePath, GameObject prefab)
		{
			Transform t = prefab.transform;
			if ((object)t.parentField != null) { t.parentField.children.Remove(t); t.parentField = null; }
			prefab.prefab = true;
			SyncTree(prefab);
			RemoveFromScene(prefab);
			Resources.prefabs.RemoveAll(p => p.Key == resourcePath);
			Resources.prefabs.Add(new KeyValuePair<string, GameObject>(resourcePath, prefab));
		}

		// Loads the level now, as the end of a frame does after Application.LoadLevel.
		public static void LoadLevel (int level)
		{
			Application.LoadLevel(level);
			EndFrame();
		}

		// One frame: Start, FixedUpdate steps, Update, Invoke, coroutines, OnGUI, then destroys and level loads.
		public static void Frame ()
		{
			frame++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			float now = Time.time, delta = Time.deltaTime;
			RunStarts();
			while (fixedTime + Time.fixedDeltaTime <= now) {
				fixedTime += Time.fixedDeltaTime;
				fixedStep++;
				Time.time = fixedTime;
				Time.deltaTime = Time.fixedDeltaTime;
				RunMessage("FixedUpdate");
				RunCoroutines(true);
			}
			Time.time = now;
			Time.deltaTime = delta;
			RunStarts();
			RunMessage("Update");
			RunInvokes();
			RunCoroutines(false);
			Event.current.type = Input.KeyWentDown() ? EventType.KeyDown : EventType.Repaint;
			RunMessage("OnGUI");
			Input.EndFrame();
			EndFrame();
		}

		public static void SetButton (string name, bool down) { Input.Set("b:" + name, down); }
		public static void SetKey (string name, bool down) { Input.Set("k:" + name, down); }
		public static void SetMouseButton (int button, bool down) { Input.Set("m:" + button, down); }
		public static void SetAxis (string name, float value) { Input.SetAxis(name, value); }
		public static void SetJoysticks (string[] names) { Input.joysticks = names ?? new string[0]; }
		public static void Seed (int seed) { Random.Seed(seed); }

		// OnTriggerEnter/OnTriggerExit(other) to every script of an active object, disabled ones too.
		public static void SendTrigger (GameObject go, Collider other, bool enter) { Send(go, enter ? "OnTriggerEnter" : "OnTriggerExit", other, false); }
		public static void SendCollision (GameObject go, Collider other) { Send(go, "OnCollisionEnter", new Collision { collider = other }, false); }
		// OnMouseDown, OnMouseOver, OnMouseExit, OnMouseDrag, OnMouseUp ... to the enabled scripts of an active object.
		public static void SendMouse (GameObject go, string message) { Send(go, message, null, true); }
		public static void SendMessage (GameObject go, string message, object value = null) { go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver); }

		// ---- life cycle ----

		internal static void SyncTree (GameObject go)
		{
			SyncObject(go);
			foreach (Transform child in go.transform.children.ToArray()) SyncTree(child.gameObjectField);
		}

		internal static void SyncObject (GameObject go)
		{
			if (building) return;
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) SyncBehaviour((MonoBehaviour)c);
		}

		// Brings a script in line with its object's state: Awake when first active, OnEnable/OnDisable on changes;
		// an inactive object's coroutines and invokes stop.
		internal static void SyncBehaviour (MonoBehaviour mb)
		{
			GameObject go = mb.gameObjectField;
			if (building || mb.destroyed || (object)go == null) return;
			if (!mb.awoken && go.activeInHierarchy) { mb.awoken = true; Call(mb, "Awake", null); }
			bool on = mb.enabledField && go.activeInHierarchy && !mb.destroyed;
			if (on && !mb.isOn) {
				mb.isOn = true;
				if (!mb.started) pendingStarts.Add(mb);
				Call(mb, "OnEnable", null);
			} else if (!on && mb.isOn) {
				mb.isOn = false;
				Call(mb, "OnDisable", null);
			}
			if (!go.activeInHierarchy) {
				foreach (Coroutine c in coroutines) if (c.owner == mb) c.done = true;
				foreach (Invocation i in invokes) if (i.owner == mb) i.dead = true;
			}
		}

		static void RunStarts ()
		{
			while (pendingStarts.Count > 0) {
				MonoBehaviour[] list = pendingStarts.ToArray();
				pendingStarts.Clear();
				foreach (MonoBehaviour mb in list)
					if (!mb.started && mb.isOn && !mb.destroyed) { mb.started = true; Call(mb, "Start", null); }
			}
		}

		static void RunMessage (string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.started && mb.isOn && !mb.destroyed) Call(mb, message, null);
		}

		static void RunInvokes ()
		{
			foreach (Invocation i in invokes.ToArray()) {
				if (i.dead || Time.time < i.at) continue;
				if (i.rate < 0f) i.dead = true; else i.at += i.rate;
				if (!i.owner.destroyed && i.owner.gameObjectField.activeInHierarchy) Call(i.owner, i.name, null);
				else i.dead = true;
			}
			invokes.RemoveAll(i => i.dead);
		}

		// ---- messages ----

		// The most derived declaration of the method, public or not; one taking argc parameters is preferred.
		internal static MethodInfo FindMethod (Type type, string name, int argc)
		{
			Tuple<Type, string, int> key = Tuple.Create(type, name, argc);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == argc) { found = m; break; }
					if (n <= 1 && found == null) found = m;
				}
			methods[key] = found;
			return found;
		}

		// Calls the message if the script has it; an IEnumerator result runs as a coroutine. Exceptions are logged.
		internal static bool Call (MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, arg == null ? 0 : 1);
			if (m == null) return false;
			try {
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
				if (r is IEnumerator) StartRoutine(mb, (IEnumerator)r, null);
			} catch (Exception e) {
				LogException(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
			}
			return true;
		}

		internal static bool Send (GameObject go, string name, object arg, bool enabledOnly)
		{
			if (!go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && !mb.destroyed && (!enabledOnly || mb.enabledField) && Call(mb, name, arg)) any = true;
			}
			return any;
		}

		static void LogException (Exception e) { Debug.LogError(e.ToString()); }

		// ---- coroutines ----

		// Runs to the first yield now; refused on an inactive object, as the engine does.
		internal static Coroutine StartRoutine (MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (!mb.gameObjectField.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = mb, routine = routine, name = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance (Coroutine co)
		{
			try {
				if (!co.routine.MoveNext()) { Finish(co); return; }
			} catch (Exception e) {
				LogException(e);
				Finish(co);
				return;
			}
			co.wait = co.routine.Current;
			co.frame = frame;
			co.fixedStep = fixedStep;
			if (co.wait is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)co.wait).seconds;
		}

		// Coroutines waiting on this one resume at once.
		static void Finish (Coroutine co)
		{
			co.done = true;
			foreach (Coroutine w in coroutines.ToArray()) if (!w.done && w.wait == (object)co) Advance(w);
		}

		static void RunCoroutines (bool fixedUpdate)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObjectField.activeInHierarchy) { co.done = true; continue; }
				object w = co.wait;
				bool resume = fixedUpdate ? w is WaitForFixedUpdate && co.fixedStep < fixedStep
					: w is WaitForSeconds ? co.frame < frame && Time.time >= co.resumeAt
					: w is Coroutine ? ((Coroutine)w).done
					: !(w is WaitForFixedUpdate) && co.frame < frame;
				if (resume) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- destroying and loading ----

		static void EndFrame ()
		{
			foreach (KeyValuePair<Object, float> d in pendingDestroys.ToArray())
				if (d.Value <= Time.time) { pendingDestroys.Remove(d); DestroyNow(d.Key); }
			behaviours.RemoveAll(b => b.destroyed);
			if (pendingLevel >= 0) Load(pendingLevel);
		}

		// A GameObject goes with its children (scripts get OnDisable first); a component leaves its object.
		internal static void DestroyNow (Object obj)
		{
			if ((object)obj == null || obj.destroyed || obj is Transform) return;
			GameObject go = obj as GameObject;
			if ((object)go != null) {
				go.dying = true;
				SyncTree(go);
				Transform t = go.transform;
				if ((object)t.parentField != null) t.parentField.children.Remove(t);
				MarkDestroyed(go);
				RemoveFromScene(go);
				return;
			}
			MonoBehaviour mb = obj as MonoBehaviour;
			if ((object)mb != null && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable", null); }
			Component c = obj as Component;
			if ((object)c != null) c.gameObjectField.components.Remove(c);
			obj.destroyed = true;
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObjectField);
		}

		static void RemoveFromScene (GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform.children) RemoveFromScene(child.gameObjectField);
		}

		static void Load (int level)
		{
			pendingLevel = -1;
			foreach (GameObject go in scene.ToArray())
				if (!go.destroyed && (object)go.transform.parentField == null && !go.keep) DestroyNow(go);
			Application.loadedLevel = level;
			building = true;
			try {
				if (SceneBuilder != null) SceneBuilder(level);
			} catch (Exception e) {
				LogException(e);
			} finally {
				building = false;
			}
			foreach (GameObject go in scene.ToArray()) SyncObject(go);
		}
	}
}
