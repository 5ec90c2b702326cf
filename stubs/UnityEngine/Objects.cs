/*
 * A stand-in for the Unity engine, which these machines lack: the objects, components and assets
 * that the scripts of src/ call, and no others. GameObjects live in Engine's scene until destroyed.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Object {
		public string name = string.Empty;
		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/// <summary>
		/// This takes effect at once here, while Unity destroys at the end of the frame; a
		/// destroyed component also stays in its GameObject's list here.
		/// </summary>
		public static void Destroy(Object o) {
			o.destroyed = true;
			GameObject go = o as GameObject;
			if (go != null) {
				Engine.objects.Remove(go);
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components) {
				if (c is T) {
					return (T)c;
				}
			}
			return null;
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(go => go.name == name);
		}

		/// <summary>
		/// A message with no receiver does nothing here, where Unity logs an error by default.
		/// </summary>
		public void SendMessage(string methodName) {
			foreach (Component c in components.ToArray()) {
				Engine.Call(c as MonoBehaviour, methodName);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// This is a plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public bool enabled = true;
		internal bool awoken, started;

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		private Vector3 angles;
		// Kept from 0 to 360 degrees, as the engine gives them back.
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3(Degrees(value.x), Degrees(value.y), Degrees(value.z)); }
		}
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Translate(Vector3 v) {
			Vector3 d = Rotate(v);
			position = new Vector3(position.x + d.x, position.y + d.y, position.z + d.z);
		}

		public Vector3 TransformPoint(Vector3 v) {
			Vector3 d = Rotate(new Vector3(v.x * localScale.x, v.y * localScale.y, v.z * localScale.z));
			return new Vector3(position.x + d.x, position.y + d.y, position.z + d.z);
		}

		static float Degrees(float a) {
			return ((a % 360) + 360) % 360;
		}

		// Turns v by eulerAngles as the engine does: about z, then x, then y.
		Vector3 Rotate(Vector3 v) {
			double rx = eulerAngles.x * Math.PI / 180, ry = eulerAngles.y * Math.PI / 180, rz = eulerAngles.z * Math.PI / 180;
			double x = v.x * Math.Cos(rz) - v.y * Math.Sin(rz);
			double y = v.x * Math.Sin(rz) + v.y * Math.Cos(rz);
			double z = y * Math.Sin(rx) + v.z * Math.Cos(rx);
			y = y * Math.Cos(rx) - v.z * Math.Sin(rx);
			return new Vector3((float)(x * Math.Cos(ry) + z * Math.Sin(ry)), (float)y, (float)(z * Math.Cos(ry) - x * Math.Sin(ry)));
		}
	}

	public class Camera : Component {
		public float fieldOfView = 60f;
	}

	public class MeshFilter : Component {
		private Mesh shared;
		/// <summary>
		/// This returns the same mesh each time here, while Unity gives each filter its own copy of
		/// a shared mesh.
		/// </summary>
		public Mesh mesh {
			get { return shared ?? (shared = new Mesh()); }
			set { shared = value; }
		}
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		public void Clear() {
			vertices = new Vector3[0];
			triangles = new int[0];
		}

		// Nothing is rendered here, so there are no normals to work out.
		public void RecalculateNormals() {
		}
	}

	public class GUITexture : Component {
		public Rect pixelInset;
	}

	public class GUIText : Component {
		public int fontSize;
		public string text;
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	public class Texture2D : Texture {
		private Color[] pixels;

		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color color) {
			pixels[y * width + x] = color;
		}

		public void SetPixels(Color[] colors) {
			pixels = (Color[])colors.Clone();
		}

		public void Apply() {
		}
	}

	// There is no camera on these machines: a blank 640 x 480 picture whose name tells its state.
	public class WebCamTexture : Texture {
		public WebCamTexture() {
			width = 640;
			height = 480;
			name = "camera stopped";
		}

		public void Play() { name = "camera playing"; }
		public void Pause() { name = "camera paused"; }
		public void Stop() { name = "camera stopped"; }

		public Color[] GetPixels() {
			return new Color[width * height];
		}
	}

	public static class Resources {
		// Reads Resources/NAME.txt beside the program as a text asset.
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) {
				return null;
			}
			return new TextAsset { name = path, text = File.ReadAllText(file) };
		}

		/// <summary>
		/// The type is ignored here; Unity returns only an asset of that type.
		/// </summary>
		public static Object Load(string path, Type type) {
			return Load(path);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public static class Application {
		public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program");
	}

	public static class Screen {
		/// <summary>
		/// The size is fixed here, while Unity gives the real screen size.
		/// </summary>
		public static int width = 480;
		public static int height = 800;
	}

	public static class Time {
		/// <summary>
		/// This is fixed here, while Unity gives each frame's real duration.
		/// </summary>
		public static float deltaTime = 0.02f;
		public static float time;
	}
}
