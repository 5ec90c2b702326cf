/*
 * A stand-in for the Unity engine, which these machines lack: the engine's own part. It keeps the
 * scene's GameObjects, runs a frame (Awake, Start, Update, then one OnGUI pass with the frame's
 * event), reads the typed commands (click, slide, type, drag, touch, wait) one a line and prints a
 * text screen after each: the windows, areas and controls the GUI calls made, the meshes and the
 * cameras. Controls are found by their text, their texture's name or their number on the screen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string lastLabel = string.Empty;
		// The value a slide gives its slider, or the text a type gives its field.
		internal static string given;

		// A window or area on the screen, and the rows its layout controls take.
		class Box {
			public Rect rect;
			public bool hidden;
			public bool measuring;
			public bool titled;
			public string indent;
			public int rows, row, across, longest;
		}

		// A window whose function runs after the script's OnGUI, as in the engine.
		class Pending {
			public int id;
			public Rect rect;
			public GUI.WindowFunction func;
			public string header;
		}

		class Shown {
			public string name;
			public int occurrence;
			public Vector2 point;
		}

		static Stack<Box> boxes = new Stack<Box>();
		static List<string> lines = new List<string>();
		static List<Shown> shown = new List<Shown>();
		static List<Shown> lastShown = new List<Shown>();
		static Dictionary<string, int> counts = new Dictionary<string, int>();
		static List<Pending> pending = new List<Pending>();
		static Shown target;
		static GUITexture pressed;
		static Vector2 mouse;
		static int frames;

		public static void Run(TextReader input) {
			Frame(EventType.Repaint, mouse);
			PrintScreen();
			for (string line = input.ReadLine(); line != null; line = input.ReadLine()) {
				Console.WriteLine("> " + line);
				Command(line.Trim());
				Frame(EventType.Repaint, mouse);
				PrintScreen();
			}
		}

		static void Command(string line) {
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string rest = words.Length == 0 ? string.Empty : line.Substring(words[0].Length).Trim();
			int cut = rest.LastIndexOf(' ');
			float[] numbers = words.Skip(1).Select(w => { float f; return float.TryParse(w, out f) ? f : float.NaN; }).ToArray();
			switch (words.Length == 0 ? string.Empty : words[0]) {
			case "click":
				Press(Find(rest), null);
				break;
			case "slide":
				float value;
				if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), out value)) {
					Console.WriteLine("usage: slide NAME | N VALUE");
				} else {
					Press(Find(rest.Substring(0, cut)), rest.Substring(cut + 1));
				}
				break;
			case "type":
				Shown field = lastShown.Where(s => s.name.Length > 0 && (rest + " ").StartsWith(s.name + " ")).OrderBy(s => -s.name.Length).FirstOrDefault();
				string text = field == null ? string.Join(" ", words.Skip(2)) : rest.Substring(Math.Min(field.name.Length + 1, rest.Length));
				field = field ?? Find(words.Length > 1 ? words[1] : string.Empty);
				if (field != null) {
					target = field;
					given = text;
					Frame(EventType.Repaint, mouse);
					target = null;
					given = null;
				}
				break;
			case "drag":
				if (numbers.Length != 4 || numbers.Any(float.IsNaN)) {
					Console.WriteLine("usage: drag X Y X2 Y2");
					break;
				}
				Frame(EventType.MouseDown, new Vector2(numbers[0], numbers[1]));
				Frame(EventType.MouseDrag, new Vector2(numbers[2], numbers[3]));
				Frame(EventType.MouseUp, new Vector2(numbers[2], numbers[3]));
				break;
			case "touch":
				if ((numbers.Length != 4 && numbers.Length != 8) || numbers.Any(float.IsNaN)) {
					Console.WriteLine("usage: touch X Y DX DY [X Y DX DY]");
					break;
				}
				Input.touches = new Touch[numbers.Length / 4];
				for (int i = 0; i < Input.touches.Length; i++) {
					Input.touches[i].position = new Vector2(numbers[4 * i], numbers[4 * i + 1]);
					Input.touches[i].deltaPosition = new Vector2(numbers[4 * i + 2], numbers[4 * i + 3]);
					Input.touches[i].phase = numbers[4 * i + 2] == 0 && numbers[4 * i + 3] == 0 ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				Frame(EventType.Repaint, mouse);
				Input.touches = new Touch[0];
				break;
			case "wait":
				for (int i = 0; i < (numbers.Length == 1 ? numbers[0] : 0); i++) {
					Frame(EventType.Repaint, mouse);
				}
				break;
			default:
				Console.WriteLine("commands: click NAME | N; slide NAME | N VALUE; type NAME | N TEXT; drag X Y X2 Y2; touch X Y DX DY [X Y DX DY]; wait N");
				break;
			}
		}

		static Shown Find(string name) {
			int n;
			Shown found = int.TryParse(name, out n) && n >= 1 && n <= lastShown.Count ? lastShown[n - 1] : lastShown.FirstOrDefault(s => s.name == name);
			if (found == null) {
				Console.WriteLine("no control '" + name + "' on the screen");
			}
			return found;
		}

		// A press and a release on the control, in two frames.
		static void Press(Shown control, string value) {
			if (control == null) {
				return;
			}
			target = control;
			given = value;
			Frame(EventType.MouseDown, control.point);
			Frame(EventType.MouseUp, control.point);
			target = null;
			given = null;
		}

		static void Frame(EventType type, Vector2 point) {
			frames++;
			Time.time += Time.deltaTime;
			mouse = point;
			Event.current = new Event { type = type, mousePosition = point };
			Input.mousePosition = new Vector3(point.x, Screen.height - point.y);
			if (type == EventType.MouseDown) {
				pressed = objects.Select(go => go.GetComponent<GUITexture>()).FirstOrDefault(t => t != null && t.pixelInset.Contains(new Vector2(Input.mousePosition.x, Input.mousePosition.y)));
				if (pressed != null) {
					pressed.gameObject.SendMessage("OnMouseDown");
				}
			} else if (type == EventType.MouseDrag && pressed != null) {
				pressed.gameObject.SendMessage("OnMouseDrag");
			} else if (type == EventType.MouseUp) {
				pressed = null;
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && b.started && !b.gameObject.destroyed) {
					Call(b, "Update");
				}
			}
			lines.Clear();
			shown = new List<Shown>();
			counts.Clear();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.enabled && b.started && !b.gameObject.destroyed) {
					NewScreen();
					Call(b, "OnGUI");
					foreach (Pending w in pending.ToArray()) {
						NewScreen();
						Open(w.rect, w.header, Font(GUI.skin.window));
						Guard(w.header, () => w.func(w.id));
					}
					pending.Clear();
				}
			}
			lastShown = shown;
		}

		// Starts the GUI calls anew on the whole screen.
		static void NewScreen() {
			boxes.Clear();
			boxes.Push(new Box { rect = new Rect(0, 0, Screen.width, Screen.height), indent = string.Empty });
			lastLabel = string.Empty;
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
		}

		// Calls a script's method by name, private ones and those of base classes too; an
		// exception is printed and the frame goes on.
		internal static void Call(MonoBehaviour b, string method) {
			for (Type t = b == null ? typeof(MonoBehaviour) : b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) {
					Guard(t.Name + "." + method, () => m.Invoke(b, null));
					return;
				}
			}
		}

		static void Guard(string where, Action action) {
			try {
				action();
			} catch (Exception e) {
				Console.WriteLine("exception in " + where + ": " + (e is TargetInvocationException ? e.InnerException : e));
			}
		}

		static bool OffScreen(Rect r) {
			return r.x >= Screen.width || r.y >= Screen.height || r.x + r.width < 0 || r.y + r.height < 0;
		}

		static string Font(GUIStyle style) {
			return style != null && style.fontSize > 0 ? " font " + style.fontSize : string.Empty;
		}

		// The row a layout control takes in its window or area, and a point inside that row; rows
		// count only where they are shown or measured.
		static Vector2 Place(Box box, string text) {
			if (box.hidden && !box.measuring) {
				return Vector2.zero;
			}
			if (box.across == 0) {
				box.row = box.rows++;
			}
			box.longest = Math.Max(box.longest, text.Length);
			float y = box.rect.y + (box.titled ? 20 : 0) + box.row * 30 + 15;
			if (box.rect.height > 0) {
				y = Math.Min(y, box.rect.y + box.rect.height - 1);
			}
			return new Vector2(box.rect.x + box.rect.width / 2, y);
		}

		internal static void Open(Rect rect, string header, string font) {
			Box parent = boxes.Peek();
			Box box = new Box { rect = rect, titled = font != null, hidden = parent.hidden || OffScreen(rect), indent = parent.indent + "  " };
			if (!box.hidden) {
				lines.Add(parent.indent + header + " " + rect + font);
			}
			boxes.Push(box);
		}

		internal static void Close() {
			if (boxes.Count > 1) {
				boxes.Pop();
			}
		}

		internal static void Across(int step) {
			Box box = boxes.Peek();
			if (step > 0 && box.across == 0 && (box.measuring || !box.hidden)) {
				box.row = box.rows++;
			}
			box.across += step;
		}

		// A window off the screen shows nothing; a layout window of zero width or height gets a
		// plain size from its rows, counted by a first call of its function that shows nothing.
		internal static Rect Window(int id, Rect rect, GUI.WindowFunction func, string title, bool layout) {
			if (layout && (rect.width == 0 || rect.height == 0)) {
				Box box = new Box { rect = rect, hidden = true, measuring = true, titled = true, indent = string.Empty };
				boxes.Push(box);
				Guard("window '" + title + "'", () => func(id));
				while (boxes.Pop() != box) {
				}
				rect.width = rect.width == 0 ? Math.Min(box.longest * 10 + 20, Screen.width) : rect.width;
				rect.height = rect.height == 0 ? 20 + box.rows * 30 : rect.height;
			}
			if (!OffScreen(rect)) {
				pending.Add(new Pending { id = id, rect = rect, func = func, header = "window '" + title + "'" });
			}
			return rect;
		}

		internal static void Show(string kind, string text, Rect? rect, GUIStyle style) {
			Box box = boxes.Peek();
			text = text ?? string.Empty;
			if (kind == "label") {
				lastLabel = text;
			}
			if (!rect.HasValue) {
				Place(box, text);
			}
			if (box.hidden || rect.HasValue && OffScreen(rect.Value)) {
				return;
			}
			if (text.Length > 0 || kind == "image") {
				lines.Add(box.indent + kind + " '" + Regex.Replace(text, @"\s+", " ") + "'" + (rect.HasValue ? " " + rect.Value : string.Empty) + Font(style));
			}
		}

		// Puts a control on the screen and tells whether the typed command aims at it.
		internal static bool Control(string kind, string name, string value, Rect? rect, GUIStyle style) {
			Box box = boxes.Peek();
			name = name ?? string.Empty;
			Vector2 point = rect.HasValue ? new Vector2(rect.Value.x + rect.Value.width / 2, rect.Value.y + rect.Value.height / 2) : Place(box, name);
			if (box.hidden || rect.HasValue && OffScreen(rect.Value)) {
				return false;
			}
			int occurrence;
			counts.TryGetValue(name, out occurrence);
			counts[name] = occurrence + 1;
			shown.Add(new Shown { name = name, occurrence = occurrence, point = point });
			lines.Add(box.indent + "[" + shown.Count + "] " + kind + " '" + name + "'" + value + (rect.HasValue ? " " + rect.Value : string.Empty) + Font(style));
			return target != null && target.name == name && target.occurrence == occurrence;
		}

		static void PrintScreen() {
			Console.WriteLine("== screen after frame " + frames + " ==");
			foreach (string line in lines) {
				Console.WriteLine(line);
			}
			foreach (GameObject go in objects) {
				MeshFilter mf = go.GetComponent<MeshFilter>();
				if (mf != null) {
					Vector3[] v = mf.mesh.vertices;
					string bounds = v.Length == 0 ? "none" : new Vector3(v.Min(p => p.x), v.Min(p => p.y), v.Min(p => p.z)) + ".." + new Vector3(v.Max(p => p.x), v.Max(p => p.y), v.Max(p => p.z));
					Console.WriteLine("mesh '" + go.name + "': " + v.Length + " vertices, " + mf.mesh.triangles.Length / 3 + " triangles, bounds " + bounds + ", angles " + go.transform.eulerAngles);
				}
				Camera c = go.GetComponent<Camera>();
				if (c != null) {
					Console.WriteLine("camera '" + go.name + "': position " + go.transform.position + ", angles " + go.transform.eulerAngles + ", field of view " + c.fieldOfView.ToString("F1"));
				}
			}
		}
	}
}
