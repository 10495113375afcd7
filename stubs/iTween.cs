// Stand-in for the iTween tweening add-on: a tween is a component added to the tweened object that
// moves or turns it (or, for ValueTo, sends "onupdate" a float) over its time in Update (easing is
// linear; "easetype" is accepted and ignored), then sends "oncomplete" to
// "oncompletetarget" or to the tweened object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInExpo, easeInOutExpo, easeOutBounce, easeInOutBounce, easeInOutElastic }

	enum Kind { Move, Rotate, Value }

	static readonly List<iTween> tweens = new List<iTween>();

	public string tweenName;
	public float time = 1f;
	public float elapsed;
	Kind kind;
	bool local, unscaled;
	Vector3 from, to;
	Vector3[] path;
	Hashtable args;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo (GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void RotateTo (GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	// Tweens a float from "from" to "to", sending it to "onupdate" every frame.
	public static void ValueTo (GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Value);
	}

	// One damped step turning target towards looktarget; called every frame it settles in about time.
	public static void LookUpdate (GameObject target, Vector3 looktarget, float time)
	{
		Transform t = target.transform;
		Vector3 start = t.eulerAngles;
		t.LookAt(looktarget);
		// The add-on damps over 5% of the given time.
		t.eulerAngles = LerpAngles(start, t.eulerAngles, Mathf.Clamp01(Time.deltaTime / (time * 0.05f)));
	}

	public static void StopByName (string name)
	{
		foreach (iTween tween in tweens.ToArray()) {
			if (tween == null) { tweens.Remove(tween); continue; }
			if (tween.tweenName == name) {
				tweens.Remove(tween);
				Destroy(tween);
			}
		}
	}

	static void Launch (GameObject target, Hashtable args, Kind kind)
	{
		// A new tween of the same kind replaces the one running on the object.
		foreach (iTween old in target.GetComponents<iTween>())
			if (old.kind == kind && tweens.Remove(old)) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.args = args;
		tween.kind = kind;
		tween.tweenName = args.Contains("name") ? Convert.ToString(args["name"]) : null;
		if (args.Contains("time")) tween.time = Convert.ToSingle(args["time"]);
		tween.local = args.Contains("islocal") && (bool)args["islocal"];
		tween.unscaled = args.Contains("ignoretimescale") && (bool)args["ignoretimescale"];
		tween.Setup();
		tweens.Add(tween);
	}

	void Setup ()
	{
		Transform t = transform;
		if (kind == Kind.Value) {
			from = new Vector3(Convert.ToSingle(args["from"]), 0f, 0f);
			to = new Vector3(Convert.ToSingle(args["to"]), 0f, 0f);
			return;
		}
		from = kind == Kind.Rotate ? (local ? t.localEulerAngles : t.eulerAngles) : (local ? t.localPosition : t.position);
		to = from;
		if (args.Contains("position")) to = (Vector3)args["position"];
		if (args.Contains("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.Contains("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.Contains("z")) to.z = Convert.ToSingle(args["z"]);
		if (kind == Kind.Rotate) to = from + new Vector3(DeltaAngle(from.x, to.x), DeltaAngle(from.y, to.y), DeltaAngle(from.z, to.z));
		if (args.Contains("path")) {
			// The tween first moves to the path's start, then along it.
			Vector3[] nodes = (Vector3[])args["path"];
			path = new Vector3[nodes.Length + 1];
			path[0] = from;
			nodes.CopyTo(path, 1);
		}
	}

	void Update ()
	{
		// Stopped or replaced tweens do nothing until they are gone.
		if (!tweens.Contains(this)) return;
		elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
		float f = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Vector3 value = path != null ? PathPoint(f) : from + (to - from) * f;
		Transform t = transform;
		if (kind == Kind.Value) {
			gameObject.SendMessage((string)args["onupdate"], value.x, SendMessageOptions.DontRequireReceiver);
		} else if (kind == Kind.Rotate) {
			if (local) t.localEulerAngles = value; else t.eulerAngles = value;
		} else {
			if (local) t.localPosition = value; else t.position = value;
		}
		if (args.Contains("looktarget")) {
			object look = args["looktarget"];
			t.LookAt(look is Transform ? ((Transform)look).position : (Vector3)look);
		}
		if (f < 1f) return;
		tweens.Remove(this);
		Destroy(this);
		if (args.Contains("oncomplete")) {
			GameObject target = args.Contains("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
			target.SendMessage((string)args["oncomplete"], null, SendMessageOptions.DontRequireReceiver);
		}
	}

	// The point at fraction f of the path's length.
	Vector3 PathPoint (float f)
	{
		float length = 0f;
		for (int i = 1; i < path.Length; i++) length += Vector3.Distance(path[i - 1], path[i]);
		float left = f * length;
		for (int i = 1; i < path.Length; i++) {
			float seg = Vector3.Distance(path[i - 1], path[i]);
			if (left <= seg && seg > 0f) return path[i - 1] + (path[i] - path[i - 1]) * (left / seg);
			left -= seg;
		}
		return path[path.Length - 1];
	}

	static float DeltaAngle (float a, float b)
	{
		return ((b - a) % 360f + 540f) % 360f - 180f;
	}

	static Vector3 LerpAngles (Vector3 a, Vector3 b, float f)
	{
		return a + new Vector3(DeltaAngle(a.x, b.x), DeltaAngle(a.y, b.y), DeltaAngle(a.z, b.z)) * f;
	}
}
