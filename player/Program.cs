/*
 * Reads a command script from standard input and plays it against the game: each line is split
 * into words, echoed with a "> " prefix and dispatched by Run. Game time advances only through
 * Frame, which runs one fixed Dt step, closes that frame's input and applies set commands queued
 * for objects not yet loaded. The touch, hold, drag, click and key commands set their input before
 * each such frame. The other commands read or write state by reflection: they send messages, set
 * public fields, and print objects, types and what is on screen. Arguments fix the seed, save
 * directory and frame rate before level 0 loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part: loads the scenes, runs 60 frames a second of game time and turns the typed
/// commands into the touches, clicks and key presses a device would deliver (see README.md).
/// </summary>
static class Program
{
	/// <summary>
	/// Seconds of game time per frame, 1/60 unless --fps replaces it; every seconds-to-frames
	/// conversion below divides by it, e.g. --fps 30 makes Dt about 0.0333 and `wait 1` 30 frames.
	/// </summary>
	static float Dt = 1f / 60f;
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	static int Main(string[] args)
	{
		// Without --seed the seed comes from the tick count, so only a run given --seed starts the
		// random generator in a known state.
		int seed = Environment.TickCount;
		string data = "save";
		for (int i = 0; i < args.Length; i++) {
			// Each flag takes the next argument through ++i; a flag at the end with no value, or
			// any other word, falls through to the usage message.
			if (args[i] == "--seed" && i + 1 < args.Length) seed = int.Parse(args[++i], Inv);
			else if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
			else if (args[i] == "--fps" && i + 1 < args.Length) Dt = 1f / float.Parse(args[++i], Inv);
			else {
				Console.Error.WriteLine("usage: Player [--seed N] [--data DIR] [--fps N]");
				// Exit code 2 for bad arguments; a run that reads to the end of input or quits
				// returns 0.
				return 2;
			}
		}
		Directory.CreateDirectory(data);
		// The directory is created if missing and resolved against the working directory at start,
		// so a relative --data is fixed from then on.
		Engine.DataPath = Path.GetFullPath(data);
		Screen.width = 1280;
		Screen.height = 720;
		// Seeded before the scenes are registered and level 0 is loaded, so whatever runs while
		// level 0 is built already draws from the seeded sequence.
		UnityEngine.Random.InitState(seed);
		Scenes.Register();
		Engine.LoadLevel(0);

		string line;
		// QuitRequested is checked before each read, so once the game quits no further line is
		// consumed.
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
			List<string> words = Split(line);
			// Blank lines and lines holding only a # comment give no words and are skipped without
			// an echo.
			if (words.Count == 0) continue;
			// The echo is the trimmed raw line, so a trailing comment shows in the output even
			// though it is not run.
			Console.WriteLine("> " + line.Trim());
			try {
				Run(words);
			} catch (CommandException e) {
				// Mistakes in the command itself (usage, unknown names, bad numbers) print as one
				// line; anything else thrown prints with its stack trace. This includes parse
				// errors from Set's bool, int and enum fields. Either way the next line is still
				// read.
				Console.WriteLine("player: " + e.Message);
			} catch (Exception e) {
				Console.WriteLine("Exception: " + e);
			}
		}
		if (Engine.QuitRequested) Console.WriteLine("player: the game quit");
		return 0;
	}

	class CommandException : Exception
	{
		public CommandException(string message) : base(message) { }
	}

	/// <summary>Words of a line; double quotes keep spaces in a word; # starts a comment.</summary>
	static List<string> Split(string line)
	{
		// Example: `drag "Play Button" 0 -50 # swipe` gives drag, Play Button, 0, -50. A quote
		// inside a word continues it (ab"c d"e gives "abc de"). An unclosed quote runs to the end
		// of the line, and # inside quotes is kept as text.
		List<string> words = new List<string>();
		StringBuilder w = null;
		bool quoted = false;
		foreach (char c in line) {
			if (quoted) {
				if (c == '"') quoted = false;
				else w.Append(c);
			} else if (c == '"') {
				quoted = true;
				// Creating the builder at the opening quote makes "" yield an empty word instead
				// of nothing.
				if (w == null) w = new StringBuilder();
			} else if (c == '#') {
				// Outside quotes, # ends the line; the word being built is still added after the
				// loop.
				break;
			} else if (char.IsWhiteSpace(c)) {
				if (w != null) words.Add(w.ToString());
				w = null;
			} else {
				if (w == null) w = new StringBuilder();
				w.Append(c);
			}
		}
		if (w != null) words.Add(w.ToString());
		return words;
	}

	/// <summary>
	/// The count includes the command word, so 2 means one argument; extra words are not checked.
	/// </summary>
	static void Need(List<string> w, int count, string usage)
	{
		if (w.Count < count) throw new CommandException("usage: " + usage);
	}

	static float Num(string s)
	{
		float f;
		// Accepts signs, decimals and exponents in invariant format; anything else becomes a
		// CommandException naming the text.
		if (!float.TryParse(s, NumberStyles.Float, Inv, out f)) throw new CommandException("not a number: " + s);
		return f;
	}

	static void Run(List<string> w)
	{
		switch (w[0]) {
			case "wait":
				Need(w, 2, "wait S");
				// Seconds become whole frames by rounding: wait 0.5 at 60 fps gives 30 frames,
				// while wait 0.005 gives 0.3, which rounds to none.
				Frames(Mathf.RoundToInt(Num(w[1]) / Dt));
				break;
			case "click":
				Need(w, 2, "click NAME");
				UICamera.EngineClick(FindActive(w[1]));
				Frames(1);
				break;
			case "tap":
				Need(w, 2, "tap NAME");
				// A tap is a touch with one point, no moves and no hold: a Began frame followed by
				// an Ended frame.
				Touch(w[1], new[] { ScreenPoint(FindActive(w[1])) }, 0, 0);
				break;
			case "hold":
				Need(w, 3, "hold NAME S");
				// hold NAME 1 at 60 fps: Began, 60 Stationary frames, then Ended, 62 frames in
				// all.
				Touch(w[1], new[] { ScreenPoint(FindActive(w[1])) }, 0, Mathf.RoundToInt(Num(w[2]) / Dt));
				break;
			case "drag":
				Need(w, 3, "drag NAME DX DY [S] | drag NAME NAME2 ...");
				Drag(w);
				break;
			case "key":
				Need(w, 2, "key escape");
				// Only Escape is known; the key is down for one frame and released after it.
				if (w[1].ToLowerInvariant() != "escape") throw new CommandException("only the escape key is known");
				Input.EngineSetKeyDown(KeyCode.Escape);
				Frames(1);
				Input.EngineSetKeyUp(KeyCode.Escape);
				break;
			case "slide":
				Need(w, 3, "slide NAME V");
				UIProgressBar bar = FindActive(w[1]).GetComponent<UIProgressBar>();
				if (bar == null) throw new CommandException(w[1] + " is not a slider");
				bar.value = Num(w[2]);
				Frames(1);
				break;
			case "send":
				Need(w, 3, "send NAME METHOD [ARG]");
				// The optional fourth word is the message argument; without it Send goes through a
				// temporary button.
				Send(FindAny(w[1]), w[2], w.Count > 3 ? w[3] : null);
				Frames(1);
				break;
			case "set":
				Need(w, 4, "set NAME COMPONENT.FIELD V");
				// A name found neither in Engine.AllObjects nor by GameObject.Find is queued in
				// sceneSets instead of failing; Frame applies it once an object of that name
				// exists.
				if (!Engine.AllObjects.Any(o => o != null && o.name == w[1]) && GameObject.Find(w[1]) == null) {
					sceneSets.Add(new string[] { w[1], w[2], w[3] });
					Console.WriteLine("player: " + w[1] + " is not loaded; set when its scene loads");
					break;
				}
				Set(FindAny(w[1]), w[2], w[3]);
				break;
			case "inspect":
				Need(w, 2, "inspect NAME | inspect TYPE");
				Inspect(w[1]);
				break;
			case "screen":
				ShowScreen();
				break;
			default:
				throw new CommandException("unknown command " + w[0]);
		}
	}

	// ---- frames and input ----

	static void Frames(int n)
	{
		// Stops early once the game quits, so the rest of a wait or a gesture is dropped.
		for (int i = 0; i < n && !Engine.QuitRequested; i++) Frame();
	}

	// `set` on an object of a scene not loaded: kept as the editor's scene file would hold it and set
	// on each object of that name a scene load builds, before its Start.
	static readonly List<string[]> sceneSets = new List<string[]>();
	/// <summary>
	/// Per queued set, the object it was last applied to. Keys are the array instances, so two
	/// identical set lines are separate entries. A scene reload that builds a new object of the
	/// name gets the value again.
	/// </summary>
	static readonly Dictionary<string[], GameObject> sceneSetOn = new Dictionary<string[], GameObject>();

	static void Frame()
	{
		// Input set for the frame (touch, mouse, key) is in place before Engine.Frame runs and is
		// closed by Input.EngineEndFrame right after.
		Engine.Frame(Dt);
		Input.EngineEndFrame();
		foreach (string[] s in sceneSets) {
			// Only the first object of the name in AllObjects is set for each queued entry.
			GameObject go = Engine.AllObjects.FirstOrDefault(o => o != null && o.name == s[0]);
			GameObject was;
			if (go == null || sceneSetOn.TryGetValue(s, out was) && was == go) continue;
			// Recorded before Set runs, so a set that throws is reported once per object instead
			// of on every frame.
			sceneSetOn[s] = go;
			try {
				Set(go, s[1], s[2]);
			} catch (Exception e) {
				// The entry stays queued, so it is tried again on the next object of that name.
				Console.WriteLine("player: " + e.Message);
			}
		}
	}

	static void Frame(TouchPhase phase, Vector2 pos, Vector2 delta)
	{
		// One finger (id 0) with tapCount 1; delta is the move since the previous frame, and
		// deltaTime is one frame's Dt.
		UnityEngine.Touch t = new UnityEngine.Touch { fingerId = 0, position = pos, rawPosition = pos, deltaPosition = delta, deltaTime = Dt, tapCount = 1, phase = phase };
		Input.EngineSetTouches(t);
		Input.EngineSetMouse(pos, false);
		Frame();
	}

	/// <summary>A touch that begins at points[0], moves through the others (moveFrames frames each), holds, and ends.</summary>
	static void Touch(string name, Vector2[] points, int moveFrames, int holdFrames)
	{
		// Frames used: 1 Began, (points - 1) × moveFrames Moved, holdFrames Stationary and 1
		// Ended. With a single point no Moved frame runs, so a moveFrames of 0 never reaches the
		// division below.
		Vector2 pos = points[0];
		Frame(TouchPhase.Began, pos, Vector2.zero);
		for (int p = 1; p < points.Length && !Engine.QuitRequested; p++) {
			Vector2 from = points[p - 1];
			for (int i = 1; i <= moveFrames && !Engine.QuitRequested; i++) {
				// Straight steps between consecutive points: from (0,0) to (100,0) in 30 frames
				// moves about 3.33 px per frame and lands on the point at i = moveFrames.
				Vector2 next = Vector2.Lerp(from, points[p], (float)i / moveFrames);
				Frame(TouchPhase.Moved, next, next - pos);
				pos = next;
			}
		}
		for (int i = 0; i < holdFrames && !Engine.QuitRequested; i++) Frame(TouchPhase.Stationary, pos, Vector2.zero);
		if (!Engine.QuitRequested) Frame(TouchPhase.Ended, pos, Vector2.zero);
	}

	static void Drag(List<string> w)
	{
		Vector2 start = ScreenPoint(FindActive(w[1]));
		float dx, dy;
		// The offset form needs both DX and DY to parse; otherwise every word after NAME is taken
		// as an object name, so `drag A 5 B` looks for an object called 5.
		if (w.Count >= 4 && float.TryParse(w[2], NumberStyles.Float, Inv, out dx) && float.TryParse(w[3], NumberStyles.Float, Inv, out dy)) {
			// Default duration 0.5 s, i.e. 30 move frames at 60 fps; Max keeps at least one, so
			// `drag A 0 100 0` moves in a single frame.
			float s = w.Count > 4 ? Num(w[4]) : 0.5f;
			Touch(w[1], new[] { start, start + new Vector2(dx, dy) }, Mathf.Max(1, Mathf.RoundToInt(s / Dt)), 0);
			return;
		}
		List<Vector2> points = new List<Vector2> { start };
		for (int i = 2; i < w.Count; i++) points.Add(ScreenPoint(FindActive(w[i])));
		// The path form spends 10 frames on each leg, whatever the frame rate.
		Touch(w[1], points.ToArray(), 10, 0);
	}

	/// <summary>The object's screen point, projected by the camera whose culling mask has its layer.</summary>
	static Vector2 ScreenPoint(GameObject go)
	{
		// The main camera is used if its culling mask includes the object's layer. Otherwise it
		// takes the last camera in Camera.allCameras that does, since the loop does not stop at
		// the first match.
		Camera cam = Camera.main;
		if (cam == null || (cam.cullingMask & (1 << go.layer)) == 0) {
			cam = null;
			foreach (Camera c in Camera.allCameras)
				if ((c.cullingMask & (1 << go.layer)) != 0) cam = c;
		}
		if (cam == null) throw new CommandException("no camera shows " + go.name);
		Vector3 p = cam.WorldToScreenPoint(go.transform.position);
		// An object behind the camera (z < 0) or outside the screen is only warned about; its
		// point is still returned.
		if (p.z < 0 || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height)
			Console.WriteLine("player: " + go.name + " is off screen at " + Fmt(p));
		return new Vector2(p.x, p.y);
	}

	// ---- finding ----

	static GameObject FindActive(string name)
	{
		// GameObject.Find returns only active objects; the loop then takes the first active one of
		// that name among Engine.AllObjects.
		GameObject found = GameObject.Find(name);
		if (found == null)
			foreach (GameObject go in Engine.AllObjects)
				if (go.name == name && go.activeInHierarchy) { found = go; break; }
		if (found == null) throw new CommandException("no active object " + name);
		return found;
	}

	static GameObject FindAny(string name)
	{
		// The first active match wins, then the first inactive one; GameObject.Find is the last
		// resort, for objects not in AllObjects.
		GameObject inactive = null;
		foreach (GameObject go in Engine.AllObjects) {
			if (go == null || go.name != name) continue;
			if (go.activeInHierarchy) return go;
			if (inactive == null) inactive = go;
		}
		if (inactive == null) inactive = GameObject.Find(name);
		if (inactive == null) throw new CommandException("no object " + name);
		return inactive;
	}

	// ---- debug button, inspector ----

	static void Send(GameObject target, string method, string arg)
	{
		if (arg == null) {
			// Without an argument the call goes through a temporary UIButtonMessage clicked via
			// UICamera, the path a GUI button takes, and the helper object is destroyed right
			// after.
			GameObject button = new GameObject("DebugButton", typeof(UIButtonMessage));
			UIButtonMessage msg = button.GetComponent<UIButtonMessage>();
			msg.target = target;
			msg.functionName = method;
			UICamera.EngineClick(button);
			UnityEngine.Object.Destroy(button);
			return;
		}
		int i;
		float f;
		bool b;
		object value = arg;
		// Argument types are tried in order int, float, bool, then string: "3" sends int 3, "3.5"
		// a float, "true" a bool, and "Hard" the string.
		if (int.TryParse(arg, NumberStyles.Integer, Inv, out i)) value = i;
		else if (float.TryParse(arg, NumberStyles.Float, Inv, out f)) value = f;
		else if (bool.TryParse(arg, out b)) value = b;
		target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
	}

	static void Set(GameObject go, string compField, string value)
	{
		// Splits at the first dot: "Bug.speed" gives component Bug and field speed, while "A.b.c"
		// looks for a field named "b.c".
		int dot = compField.IndexOf('.');
		if (dot < 0) throw new CommandException("expected COMPONENT.FIELD, got " + compField);
		string compName = compField.Substring(0, dot), fieldName = compField.Substring(dot + 1);
		Component comp = go.GetComponent(compName);
		if (comp == null) throw new CommandException(go.name + " has no " + compName);
		// Only public instance fields; properties are not reached by this command.
		FieldInfo f = comp.GetType().GetField(fieldName, BindingFlags.Public | BindingFlags.Instance);
		object v;
		if (f == null) throw new CommandException(compName + " has no public field " + fieldName);
		Type t = f.FieldType;
		// bool.Parse, int.Parse and Enum.Parse throw their own exceptions, not CommandException;
		// Enum.Parse takes a member name (case-sensitive) or a number.
		if (t == typeof(bool)) v = bool.Parse(value);
		else if (t == typeof(int)) v = int.Parse(value, Inv);
		else if (t == typeof(float)) v = Num(value);
		else if (t == typeof(string)) v = value;
		else if (t.IsEnum) v = Enum.Parse(t, value);
		else throw new CommandException(fieldName + " is a " + t.Name + "; only bool, int, float and string can be set");
		f.SetValue(comp, v);
		Console.WriteLine(go.name + " " + compField + " = " + Value(f.GetValue(comp), 0));
	}

	static void Inspect(string name)
	{
		GameObject go = null;
		foreach (GameObject o in Engine.AllObjects)
			if (o != null && o.name == name && (go == null || (o.activeInHierarchy && !go.activeInHierarchy))) go = o;
		if (go == null) go = GameObject.Find(name);
		if (go != null) {
			Console.WriteLine(go.name + ": active " + Bool(go.activeInHierarchy) + " (self " + Bool(go.activeSelf) + "), layer " + go.layer
				+ ", tag " + go.tag + ", position " + Fmt(go.transform.position) + ", local " + Fmt(go.transform.localPosition)
				+ ", scale " + Fmt(go.transform.localScale) + (go.transform.parent != null ? ", parent " + go.transform.parent.name : ""));
			// One line per component other than Transform: type, disabled state, renderer
			// visibility and material, then every public instance field and, for Animation, its
			// enabled states.
			foreach (Component c in go.GetComponents(typeof(Component))) {
				if (c is Transform) continue;
				StringBuilder sb = new StringBuilder("  " + c.GetType().Name);
				if (c is Behaviour) sb.Append(((Behaviour)c).enabled ? "" : " (disabled)");
				if (c is Collider) sb.Append(((Collider)c).enabled ? "" : " (disabled)");
				if (c is Renderer) sb.Append(((Renderer)c).enabled ? "" : " (disabled)").Append(((Renderer)c).isVisible ? " visible" : "");
				Material m = c is Renderer ? ((Renderer)c).sharedMaterial : null;
				if (m != null) sb.Append(" material ").Append(m.name).Append(" {").Append(m.EngineValues()).Append("}");
				sb.Append(":");
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					sb.Append(" ").Append(f.Name).Append("=").Append(Value(f.GetValue(c), 0)).Append(";");
				if (c is Animation) foreach (AnimationState s in (Animation)c) if (s.enabled) sb.Append(" playing ").Append(s.name).Append(";");
				Console.WriteLine(sb.ToString());
			}
			return;
		}
		Type type = FindType(name);
		if (type == null) throw new CommandException("no object or type " + name);
		Console.WriteLine(type.Name + ":");
		// Public and non-public static fields, ordered by metadata token so the listing order is
		// stable from run to run.
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).OrderBy(f => f.MetadataToken)) {
			// Skips constants and names containing '<', such as auto-property backing fields,
			// which C# code cannot declare.
			if (f.IsLiteral || f.Name.Contains("<")) continue;
			Console.WriteLine("  " + f.Name + " = " + Value(f.GetValue(null), 0));
		}
	}

	static Type FindType(string name)
	{
		// Searches these three assemblies in turn, each for the name as given and then with
		// "UnityEngine." prefixed; a type in any other namespace needs its full name.
		foreach (Assembly a in new[] { typeof(UberManager).Assembly, typeof(GameObject).Assembly, typeof(UILabel).Assembly }) {
			Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
			if (t != null) return t;
		}
		return null;
	}

	static string Bool(bool b) { return b ? "true" : "false"; }

	static string Fmt(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }

	/// <summary>
	/// At most three decimals with trailing zeros dropped: 1.23456 prints 1.235 and 2f prints 2.
	/// </summary>
	static string F(float f) { return f.ToString("0.###", Inv); }

	static string Value(object v, int depth)
	{
		if (v == null) return "null";
		// Unity's overloaded == makes a destroyed object print null rather than its name.
		if (v is UnityEngine.Object) return (UnityEngine.Object)v == null ? "null" : ((UnityEngine.Object)v).name;
		if (v is string) return "\"" + v + "\"";
		if (v is float) return F((float)v);
		if (v is bool) return Bool((bool)v);
		if (v is Vector3) return Fmt((Vector3)v);
		if (v is Vector2) return "(" + F(((Vector2)v).x) + ", " + F(((Vector2)v).y) + ")";
		if (v is Color) { Color c = (Color)v; return "RGBA(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")"; }
		Type t = v.GetType();
		if (t.IsPrimitive || t.IsEnum || v is decimal) return Convert.ToString(v, Inv);
		if (v is IEnumerable) {
			List<string> items = new List<string>();
			int n = 0;
			// All items are counted, but only eight are shown, and items at depth 2 print as …: a
			// list of 10 ints prints [0, 1, 2, 3, 4, 5, 6, 7, … (10)].
			foreach (object o in (IEnumerable)v) {
				if (n++ < 8) items.Add(depth < 2 ? Value(o, depth + 1) : "…");
			}
			return "[" + string.Join(", ", items) + (n > 8 ? ", … (" + n + ")" : "") + "]";
		}
		// Prints just the type name at depth 2 or more, for System types and for classes without
		// [Serializable]; structs and serializable classes list their public fields.
		if (depth >= 2 || t.Namespace == "System" || !t.IsDefined(typeof(SerializableAttribute), false) && !t.IsValueType) return t.Name;
		List<string> fields = new List<string>();
		foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
			fields.Add(f.Name + "=" + Value(f.GetValue(v), depth + 1));
		return "{" + string.Join(", ", fields) + "}";
	}

	// ---- screen ----

	/// <summary>
	/// What is on screen: active GUI labels and buttons (and sliders), what OnGUI and GUIText drew,
	/// and the named world objects the main camera sees.
	/// </summary>
	static void ShowScreen()
	{
		// Each section is printed in a fixed order and checks the activity, enabled state or
		// transparency its kind needs before listing an object.
		Console.WriteLine("screen:");
		List<GameObject> objects = Engine.AllObjects.Where(o => o != null && o.activeInHierarchy).ToList();
		foreach (GameObject go in objects) {
			UILabel label = go.GetComponent<UILabel>();
			if (label != null && label.enabled && !string.IsNullOrEmpty(label.text))
				Console.WriteLine("  label " + go.name + ": " + label.text.Trim().Replace("\n", " / "));
			GUI_ButtonEvent button = go.GetComponent<GUI_ButtonEvent>();
			UIWidget widget = go.GetComponent<UIWidget>();
			if (button != null && button.enabled)
				Console.WriteLine("  button " + go.name + " (" + button.@event + ")" + (widget != null && widget.color.a < 1 ? " half transparent" : ""));
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			// Scroll bars are left out; sliders and other progress bars are told apart by type.
			if (bar != null && bar.enabled && !(bar is UIScrollBar)) Console.WriteLine("  " + (bar is UISlider ? "slider " : "bar ") + go.name + ": " + F(bar.value));
		}
		List<string> guiBugs = new List<string>();
		foreach (GameObject go in objects) {
			Bug bug = go.GetComponent<Bug>();
			// Only bugs on the GuiBugs layer are listed. The grid place is added when both
			// coordinates are non-negative and Statics.atBugsMenu is set.
			if (bug == null || go.layer != (int)Layers.GuiBugs) continue;
			Renderer body = bug.bugBodyPln != null ? bug.bugBodyPln.GetComponent<Renderer>() : null;
			string place = bug.myPlaceInGrid.x >= 0 && bug.myPlaceInGrid.y >= 0 && Statics.atBugsMenu ? " at " + bug.myPlaceInGrid.x + "," + bug.myPlaceInGrid.y : "";
			guiBugs.Add(go.name + (body != null && body.sharedMaterial != null ? " (" + body.sharedMaterial.name + ")" : "") + place);
		}
		if (guiBugs.Count > 0) Console.WriteLine("  gui bugs: " + string.Join(", ", guiBugs));
		// the tutorial's guides: circles and icons over the body parts, and the pointing hands
		List<string> guides = new List<string>();
		foreach (GameObject go in objects) {
			UIWidget w = go.GetComponent<UISprite>();
			// A guide must be an enabled sprite with alpha above zero, and carry a
			// GUI_TutorialCircle or have "Hand" in its name.
			if (w == null || !w.enabled || w.color.a <= 0) continue;
			if (go.GetComponent<GUI_TutorialCircle>() != null || go.name.Contains("Hand")) guides.Add(go.name);
		}
		if (guides.Count > 0) Console.WriteLine("  guide: " + string.Join(", ", guides));
		foreach (string s in GUI.Drawn) Console.WriteLine("  gui: " + s.Replace("\n", " / "));
		foreach (GameObject go in objects) {
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) Console.WriteLine("  text " + go.name + ": " + text.text.Replace("\n", " / "));
		}
		Camera cam = Camera.main;
		// Without a main camera the sees line is left out altogether.
		if (cam == null) return;
		List<string> seen = new List<string>();
		foreach (GameObject go in objects) {
			if ((cam.cullingMask & (1 << go.layer)) == 0) continue;
			Renderer r = go.GetComponent<Renderer>();
			if (r == null || !r.isVisible) continue;
			string name = PartName(go);
			// Several meshes of one part, such as a bug's, are reported once.
			if (!seen.Contains(name)) seen.Add(name);
		}
		Console.WriteLine("  sees: " + (seen.Count == 0 ? "nothing" : string.Join(", ", seen)));
	}

	/// <summary>A seen mesh is reported as the part it belongs to: the nearest object (itself or up) with a bug or a collider.</summary>
	static string PartName(GameObject go)
	{
		// A bug anywhere up the chain wins over a nearer collider. In level 2, Eyeball_R, Eye_R
		// and Eyes carry no collider, so the eyeball is reported as Head, whose box collider is
		// the first found.
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<Bug>() != null) return t.name;
		for (Transform t = go.transform; t != null; t = t.parent)
			if (t.GetComponent<Collider>() != null) return t.name;
		return go.name;
	}
}
