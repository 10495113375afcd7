// The example host: reads a scene script and does the engine host's part through UnityEngine.EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	// Saves and cloud files go to a fresh temporary folder, removed at the end, so every run starts from fresh saves.
	public static int Main (string[] args)
	{
		// Exits with code 2 before any folder is made.
		if (args.Length != 1) { Console.Error.WriteLine("usage: Example SCRIPT"); return 2; }
		string saves = Directory.CreateTempSubdirectory("example-saves-").FullName;
		try {
			SceneScript script = new SceneScript();
			// Both paths are set after the SceneScript constructor has called EngineHost.Reset and
			// before any script line runs.
			EngineHost.PrefsPath = Path.Combine(saves, "playerprefs.txt");
			Steamworks.SteamInterface.Cloud.Folder = Path.Combine(saves, "SteamCloud");
			script.Run(File.ReadAllText(args[0]));
		} finally {
			// Deletes the whole folder tree, including when reading or running the script throws.
			Directory.Delete(saves, true);
		}
		// Errors on individual lines are logged by SceneScript, not turned into exit codes, so a
		// finished run returns 0.
		return 0;
	}
}

// A scene script: one command a line (see README). Lines it cannot do are reported as "line N: reason".
public class SceneScript
{
	/// <summary>
	/// number is 1-based when it comes from Run, and 0 when Execute is called without one.
	/// </summary>
	class Line
	{
		public int number;
		public List<string> words;
	}

	/// <summary>
	/// DeclaredOnly limits each lookup to one class. Member therefore walks BaseType itself, which
	/// also reaches private members of base classes that a single lookup on the derived type would
	/// miss.
	/// </summary>
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
	/// <summary>
	/// Static and filled once, by the first TypeOf call, so every SceneScript instance shares it.
	/// </summary>
	static Dictionary<string, Type> types;

	readonly TextWriter log;
	/// <summary>
	/// Maps a level number to its recorded lines. A second "scene" with the same number replaces
	/// the earlier list.
	/// </summary>
	readonly Dictionary<int, List<Line>> scenes = new Dictionary<int, List<Line>>();
	/// <summary>
	/// Maps a name to the object made by "object". Find looks here first, and "prefab" takes its
	/// entry out.
	/// </summary>
	readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();
	/// <summary>
	/// Holds the values last printed by PrintPrefs, so the next call prints only changed keys.
	/// </summary>
	readonly Dictionary<string, string> savedPrefs = new Dictionary<string, string>();
	/// <summary>
	/// Set from "scene" until "play". While it is set, Execute stores lines instead of doing them.
	/// </summary>
	List<Line> recording;

	// Starts a fresh engine whose level loads build the scenes of this script.
	public SceneScript (TextWriter log = null)
	{
		this.log = log ?? Console.Out;
		EngineHost.Reset();
		// From now on, each level load calls Build, which replays the lines recorded for that
		// level.
		EngineHost.SceneBuilder = Build;
	}

	// Runs the lines in order until the end or until the game quits.
	public void Run (string text)
	{
		// Splitting on '\n' leaves a '\r' at the end of Windows lines. Words treats that as
		// whitespace, so it vanishes.
		string[] lines = text.Split('\n');
		// The quit flag is checked before each line, so lines after a quit are never read.
		for (int i = 0; i < lines.Length && !EngineHost.QuitRequested; i++) Execute(lines[i], i + 1);
		if (EngineHost.QuitRequested) log.WriteLine("-- the game quit");
	}

	public void Execute (string text, int number = 0)
	{
		Line line = new Line { number = number, words = Words(text) };
		// Blank and comment-only lines do nothing and are never recorded.
		if (line.words.Count == 0) return;
		string command = line.words[0];
		// "scene" and "play" always run, even while recording: one opens a new recording, the
		// other closes it.
		if (recording != null && command != "scene" && command != "play") recording.Add(line);
		else Do(line);
	}

	void Build (int level)
	{
		log.WriteLine("-- level " + level + " loads");
		List<Line> lines;
		// Recorded lines run through Do with their own line objects, so any error still shows the
		// line number from the script.
		if (scenes.TryGetValue(level, out lines)) foreach (Line line in lines) Do(line);
		else log.WriteLine("-- level " + level + " has no scene");
	}

	void Do (Line line)
	{
		try {
			Command(line);
		} catch (Exception e) {
			// Reflection wraps exceptions thrown inside a property setter or getter. Unwrapping
			// reports the member's own message. Any error ends only that line, never the run.
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			log.WriteLine("line " + line.number + ": " + e.Message);
		}
	}

	void Command (Line l)
	{
		string c = l.words[0];
		switch (c) {
		case "scene":
			recording = new List<Line>();
			// The list is stored by reference, so lines added to recording later land in the
			// scene.
			scenes[Int(Word(l, 1))] = recording;
			break;
		case "object":
			// The object is active unless the third word is exactly "inactive". Reusing a name
			// replaces the map entry.
			made[Word(l, 1)] = EngineHost.CreateObject(Word(l, 1), l.words.Count < 3 || Word(l, 2) != "inactive");
			break;
		case "tag": Find(Word(l, 1)).tag = Word(l, 2); break;
		case "layer": Find(Word(l, 1)).layer = Int(Word(l, 2)); break;
		// Passing Component as the base makes TypeOf reject any type that is not a component.
		case "add": Find(Word(l, 1)).AddComponent(TypeOf(Word(l, 2), typeof(Component))); break;
		case "set": {
			// Form: set OBJECT TYPE MEMBER VALUE. The value is parsed for the member's own type,
			// so "0.5" on a float member becomes 0.5f.
			object target = Target(Find(Word(l, 1)), Word(l, 2));
			MemberInfo m = Member(target.GetType(), Word(l, 3), false);
			SetMember(m, target, Value(l, 4, MemberType(m)));
			break;
		}
		case "static": {
			// Form: static TYPE MEMBER VALUE, on any type in the two scanned assemblies. The null
			// target selects the static member.
			MemberInfo m = Member(TypeOf(Word(l, 1), typeof(object)), Word(l, 2), true);
			SetMember(m, null, Value(l, 3, MemberType(m)));
			break;
		}
		case "prefab": {
			// Find must run before the map entry goes, or a name known only from this script's own
			// map could not be found.
			GameObject go = Find(Word(l, 2));
			made.Remove(Word(l, 2));
			EngineHost.RegisterPrefab(Word(l, 1), go);
			break;
		}
		case "play":
			// Recording ends first, so the lines replayed during the load run instead of being
			// recorded again.
			recording = null;
			EngineHost.LoadLevel(Int(Word(l, 1)));
			break;
		case "run": {
			// The seconds are converted to whole frames with a minimum of one. With a frame time
			// of 0.02, "run 0.5" gives 25 frames and "run 0" gives 1.
			int frames = Math.Max(1, (int)Math.Round(Float(Word(l, 1)) / EngineHost.FrameTime));
			// Stops early if the game quits partway.
			for (int i = 0; i < frames && !EngineHost.QuitRequested; i++) EngineHost.Frame();
			break;
		}
		case "press": case "release": case "tap": {
			string name = Word(l, 1);
			// Press and tap hold the control down, and release lets it go. A tap also runs exactly
			// one frame between down and up.
			Control(name, c != "release");
			if (c == "tap") { EngineHost.Frame(); Control(name, false); }
			break;
		}
		case "axis": EngineHost.SetAxis(Word(l, 1), Float(Word(l, 2))); break;
		// On reports a single joystick named "Gamepad". Off passes null.
		case "joystick": EngineHost.SetJoysticks(OnOff(l) ? new[] { "Gamepad" } : null); break;
		case "mouse": EngineHost.MousePosition = new Vector3(Float(Word(l, 1)), Float(Word(l, 2)), 0f); break;
		case "editor": EngineHost.IsEditor = OnOff(l); break;
		case "seed": EngineHost.Seed(Int(Word(l, 1))); break;
		case "click": case "hover": case "leave": case "drag": case "up":
			EngineHost.SendMouse(Find(Word(l, 1)), MouseMessage(c));
			break;
		case "enter": case "exit":
			// The third word names the object whose collider enters or leaves. Without it, the
			// collider comes from the object named FPS.
			EngineHost.SendTrigger(Find(Word(l, 1)), ColliderOf(l.words.Count > 2 ? Word(l, 2) : "FPS"), c == "enter");
			break;
		case "collide": EngineHost.SendCollision(Find(Word(l, 1)), ColliderOf(l.words.Count > 2 ? Word(l, 2) : "FPS")); break;
		case "send": EngineHost.SendMessage(Find(Word(l, 1)), Word(l, 2)); break;
		// The position is written as "x,y,z" and needs exactly three numbers.
		case "move": Find(Word(l, 1)).transform.position = (Vector3)Parse(Word(l, 2), typeof(Vector3)); break;
		case "look": Find(Word(l, 1)).transform.LookAt(Find(Word(l, 2)).transform); break;
		case "print": Print(l); break;
		default: throw new ArgumentException("unknown command \"" + c + "\"");
		}
	}

	void Print (Line l)
	{
		string what = Word(l, 1);
		// The words level, time, pref, prefs and static are checked first. Any other second word
		// is taken as an object path.
		if (what == "level") log.WriteLine("level = " + Application.loadedLevel);
		else if (what == "time") log.WriteLine("time = " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
		else if (what == "pref") log.WriteLine("pref " + Word(l, 2) + " = " + PlayerPrefs.GetString(Word(l, 2)));
		else if (what == "prefs") PrintPrefs();
		else if (what == "static") {
			MemberInfo m = Member(TypeOf(Word(l, 2), typeof(object)), Word(l, 3), true);
			log.WriteLine(Word(l, 2) + "." + Word(l, 3) + " = " + Show(GetMember(m, null)));
		} else {
			object target = Target(Find(what), Word(l, 2));
			MemberInfo m = Member(target.GetType(), Word(l, 3), false);
			log.WriteLine(what + " " + Word(l, 2) + "." + Word(l, 3) + " = " + Show(GetMember(m, target)));
		}
	}

	// The saved keys whose values changed since the last "print prefs" (the first time: since the start).
	void PrintPrefs ()
	{
		List<string> keys = new List<string>();
		// Each line of the prefs file is read as tab-separated, key first. If there is no file
		// yet, nothing is printed.
		if (File.Exists(EngineHost.PrefsPath))
			foreach (string line in File.ReadAllLines(EngineHost.PrefsPath)) keys.Add(line.Split('\t')[0]);
		// Ordinal sorting keeps the output order the same on every machine.
		keys.Sort(StringComparer.Ordinal);
		foreach (string key in keys) {
			string value = PlayerPrefs.GetString(key), old;
			// On the first call savedPrefs is empty, so every key prints. After that, only keys
			// whose value differs from the last print appear.
			if (savedPrefs.TryGetValue(key, out old) && old == value) continue;
			savedPrefs[key] = value;
			log.WriteLine("pref " + key + " = " + value);
		}
	}

	// ---- finding objects, types and members ----

	// The object at "A/B/C", inactive ones too: those the script made, or below the root of any known object.
	public GameObject Find (string path)
	{
		GameObject go;
		// Unity's null check on go treats a destroyed object as null, so a destroyed entry falls
		// through to the search.
		if (made.TryGetValue(path, out go) && go != null) return go;
		// The split is at the first slash only. "A/B/C" becomes the root name "A" and the path
		// "B/C", which Transform.Find resolves below that root.
		string[] parts = path.Split(new[] { '/' }, 2);
		// FindObjectsOfType leaves out inactive objects. Adding the objects from made lets their
		// hierarchies be searched even while inactive.
		List<GameObject> known = new List<GameObject>(Object.FindObjectsOfType<GameObject>());
		foreach (GameObject g in made.Values) if (g != null) known.Add(g);
		foreach (GameObject g in known) {
			Transform root = g.transform;
			while (root.parent != null) root = root.parent;
			// The first known object whose root has the right name and holds the path wins.
			Transform t = root.name != parts[0] ? null : parts.Length == 1 ? root : root.Find(parts[1]);
			if (t != null) return t.gameObject;
		}
		throw new ArgumentException("no object \"" + path + "\"");
	}

	static Type TypeOf (string name, Type baseType)
	{
		if (types == null) {
			types = new Dictionary<string, Type>();
			foreach (Assembly a in new[] { typeof(GameObject).Assembly, typeof(Game).Assembly })
				foreach (Type t in a.GetTypes()) {
					// Nested types show "+" in FullName. Replacing it lets "Outer.Inner" match.
					types[t.FullName.Replace('+', '.')] = t;
					// A top-level type always takes the short name. A nested type takes it only
					// while it is free. Later assemblies overwrite earlier ones.
					if (!t.IsNested || !types.ContainsKey(t.Name)) types[t.Name] = t;
				}
		}
		Type found;
		// A missing type and a type of the wrong kind give the same message.
		if (!types.TryGetValue(name, out found) || !baseType.IsAssignableFrom(found)) throw new ArgumentException("no type \"" + name + "\"");
		return found;
	}

	// The GameObject itself for "GameObject", else its component of that type.
	static object Target (GameObject go, string type)
	{
		if (type == "GameObject") return go;
		// Gives the first component of that type on the object.
		Component c = go.GetComponent(TypeOf(type, typeof(Component)));
		if (c == null) throw new ArgumentException(go.name + " has no " + type);
		return c;
	}

	static MemberInfo Member (Type type, string name, bool isStatic)
	{
		BindingFlags flags = Any | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
		for (Type t = type; t != null; t = t.BaseType) {
			// Each class is checked for a field before a property. The class nearest the given
			// type wins.
			MemberInfo m = (MemberInfo)t.GetField(name, flags) ?? t.GetProperty(name, flags);
			if (m != null) return m;
		}
		throw new ArgumentException(type.Name + " has no member \"" + name + "\"");
	}

	static Type MemberType (MemberInfo m) { return m is FieldInfo ? ((FieldInfo)m).FieldType : ((PropertyInfo)m).PropertyType; }
	static object GetMember (MemberInfo m, object target) { return m is FieldInfo ? ((FieldInfo)m).GetValue(target) : ((PropertyInfo)m).GetValue(target); }
	static void SetMember (MemberInfo m, object target, object value)
	{
		if (m is FieldInfo) ((FieldInfo)m).SetValue(target, value); else ((PropertyInfo)m).SetValue(target, value);
	}

	Collider ColliderOf (string path)
	{
		Collider c = Find(path).GetComponent<Collider>();
		if (c == null) throw new ArgumentException(path + " has no collider");
		return c;
	}

	// ---- values ----

	// "asset NAME" (a blank texture, clip ... named NAME) or one word: 3, 0.5, true, text, 1,2,3, an enum name,
	// @PATH; arrays and lists take their items separated by ";".
	object Value (Line l, int at, Type type)
	{
		bool asset = Word(l, at) == "asset";
		// "asset NAME" shifts the value one word later and switches Parse to loading assets.
		return Parse(Word(l, asset ? at + 1 : at), type, asset);
	}

	object Parse (string text, Type type, bool asset = false)
	{
		// Only arrays and List<T> count as collections. Any other type is parsed as a single
		// value.
		Type element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
		if (element != null) {
			// Each item is parsed for the element type. For Vector3[], "1,2,3;4,5,6" gives two
			// vectors. An empty item is still parsed, and can fail.
			string[] parts = text.Split(';');
			IList list = type.IsArray ? Array.CreateInstance(element, parts.Length) : (IList)Activator.CreateInstance(type);
			for (int i = 0; i < parts.Length; i++) {
				if (type.IsArray) list[i] = Parse(parts[i], element, asset); else list.Add(Parse(parts[i], element, asset));
			}
			return list;
		}
		if (asset) {
			// Assets load only for UnityEngine.Object types, through Resources.Load of that type.
			Object a = typeof(Object).IsAssignableFrom(type) ? Resources.Load(text, type) : null;
			if (a == null) throw new ArgumentException("no asset for a " + type.Name);
			return a;
		}
		if (text.StartsWith("@")) {
			GameObject go = Find(text.Substring(1));
			// A type that a GameObject fits, object included, gets the object itself. Any other
			// type needs a component of that type.
			if (type.IsAssignableFrom(typeof(GameObject))) return go;
			Component c = typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : null;
			if (c == null) throw new ArgumentException(go.name + " has no " + type.Name);
			return c;
		}
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text);
		if (type == typeof(LayerMask)) return (LayerMask)Int(text);
		if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color)) {
			float[] f = Array.ConvertAll(text.Split(','), Float);
			if (type == typeof(Vector3) && f.Length == 3) return new Vector3(f[0], f[1], f[2]);
			if (type == typeof(Vector2) && f.Length == 2) return new Vector2(f[0], f[1]);
			// A colour takes three or four numbers, with alpha 1 when there are three, so "1,0,0"
			// is opaque red. A Vector3 needs exactly three and a Vector2 exactly two.
			if (type == typeof(Color) && f.Length >= 3) return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f);
			throw new ArgumentException("\"" + text + "\" is no " + type.Name);
		}
		// Integers, floats, bools such as "true" and other convertible types fall through to here,
		// parsed with the invariant culture.
		return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Show (object v)
	{
		// The cast to Object uses Unity's null test, so a destroyed engine object shows as "null".
		if (v == null || v is Object && (Object)v == null) return "null";
		// Formatting with the invariant culture prints 0.5 with a dot on any machine.
		if (v is IFormattable) return ((IFormattable)v).ToString(null, CultureInfo.InvariantCulture);
		// Strings and engine objects are left out, so only real collections show as "[a, b]", with
		// each item shown the same way.
		if (v is IEnumerable && !(v is string) && !(v is Object)) {
			List<string> items = new List<string>();
			foreach (object o in (IEnumerable)v) items.Add(Show(o));
			return "[" + string.Join(", ", items) + "]";
		}
		return v.ToString();
	}

	// ---- words ----

	// Words split at blanks; double quotes keep blanks in a word; "#" outside a word starts a comment.
	static List<string> Words (string text)
	{
		List<string> words = new List<string>();
		StringBuilder word = null;
		bool quoted = false;
		// A quote opens a quoted span and joins whatever letters come before it, so ab"c d" is the
		// single word "abc d". "" gives an empty word. An unclosed quote takes the rest of the
		// line.
		foreach (char c in text) {
			if (quoted) {
				if (c == '"') quoted = false; else word.Append(c);
			} else if (c == '"') {
				quoted = true;
				word = word ?? new StringBuilder();
			} else if (c == '#' && word == null) break;
			else if (char.IsWhiteSpace(c)) {
				if (word != null) words.Add(word.ToString());
				word = null;
			} else (word = word ?? new StringBuilder()).Append(c);
		}
		if (word != null) words.Add(word.ToString());
		return words;
	}

	static string Word (Line l, int i)
	{
		// A missing word names the command in the message, for example "set needs more words".
		if (i >= l.words.Count) throw new ArgumentException(l.words[0] + " needs more words");
		return l.words[i];
	}

	/// <summary>
	/// Parsing with the invariant culture reads "0.5" the same way whatever the machine's locale.
	/// </summary>
	static int Int (string s) { return int.Parse(s, CultureInfo.InvariantCulture); }
	static float Float (string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static bool OnOff (Line l)
	{
		string w = Word(l, 1);
		if (w != "on" && w != "off") throw new ArgumentException(l.words[0] + " takes on or off");
		return w == "on";
	}

	// mouse0, mouse1 and mouse2 are the mouse buttons; any other name is a button and a key.
	static void Control (string name, bool down)
	{
		// The sixth character minus '0' turns "mouse0" to "mouse2" into button numbers 0 to 2.
		if (name == "mouse0" || name == "mouse1" || name == "mouse2") EngineHost.SetMouseButton(name[5] - '0', down);
		else { EngineHost.SetButton(name, down); EngineHost.SetKey(name, down); }
	}

	static string MouseMessage (string c)
	{
		// Any command other than the four named ones, which here means "up", sends OnMouseUp.
		return c == "click" ? "OnMouseDown" : c == "hover" ? "OnMouseOver" : c == "leave" ? "OnMouseExit" : c == "drag" ? "OnMouseDrag" : "OnMouseUp";
	}
}
