// Stand-in for the Unity engine's scripting API (UnityEngine): MonoBehaviour, the base of game scripts
// (messages by name, coroutines, Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, isOn, started;

		public static void print (object message) { Debug.Log(message); }

		public Coroutine StartCoroutine (IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			IEnumerator routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { value });
			return EngineHost.StartRoutine(this, routine, methodName);
		}

		// Stops the coroutines started by this name.
		public void StopCoroutine (string methodName)
		{
			foreach (Coroutine c in EngineHost.coroutines) if (c.owner == this && c.name == methodName) c.done = true;
		}
		public void StopAllCoroutines ()
		{
			foreach (Coroutine c in EngineHost.coroutines) if (c.owner == this) c.done = true;
		}

		public void Invoke (string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			if (EngineHost.FindMethod(GetType(), methodName, 0) == null) Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
			else EngineHost.invokes.Add(new EngineHost.Invocation { owner = this, name = methodName, at = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke () { foreach (EngineHost.Invocation i in EngineHost.invokes) if (i.owner == this) i.dead = true; }
		public void CancelInvoke (string methodName)
		{
			foreach (EngineHost.Invocation i in EngineHost.invokes) if (i.owner == this && i.name == methodName) i.dead = true;
		}
		public bool IsInvoking (string methodName)
		{
			foreach (EngineHost.Invocation i in EngineHost.invokes) if (!i.dead && i.owner == this && i.name == methodName) return true;
			return false;
		}
	}
}
