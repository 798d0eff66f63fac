// Stand-in for the Unity engine (not Unity's code): its values and static services, as far as src/
// calls them. There is no touch screen and no physics scene to cast rays into.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public enum KeyCode { UpArrow, DownArrow, W, S, P, Escape, Alpha1, Alpha2 }

	public enum TouchPhase { Ended }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public struct Ray {
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public struct LayerMask {
		int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Unity's order: around z, then x, then y.
		public static Quaternion Euler(float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}
		static Quaternion Axis(float ax, float ay, float az, float degrees) {
			double h = degrees * Math.PI / 360, s = Math.Sin(h);
			return new Quaternion((float)(ax * s), (float)(ay * s), (float)(az * s), (float)Math.Cos(h));
		}
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		public Vector3 eulerAngles {
			get {
				double ex = Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
				double ey = Math.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				double ez = Math.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
			}
		}
		static float Degrees(double radians) {
			var d = (float)Math.Round(radians * 180 / Math.PI, 4);
			return d < 0 ? d + 360 : d;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Clamp(float value, float min, float max) { return Math.Max(min, Math.Min(max, value)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0, 1); }
	}

	public static class Random {
		static System.Random generator = new System.Random();
		static int seedValue;
		public static int seed { get { return seedValue; } set { seedValue = value; generator = new System.Random(value); } }
		// From 0 to 1, both included.
		public static float value { get { return generator.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }
		public static float Range(float min, float max) { return min + value * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float timeScale = 1;
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> before = new HashSet<KeyCode>();
		/// <summary>
		/// Always 0 here, so no touch input reaches the scripts; Unity counts the touches on the
		/// screen.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !before.Contains(key); }
		public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException("index"); }
	}

	public static class Physics {
		/// <summary>
		/// Never hits in this stub and leaves hit empty; Unity casts the ray into the physics
		/// scene.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) {
			hit = new RaycastHit();
			return false;
		}
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1024 by 768 here; Unity reports the real window's size.
		/// </summary>
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public static class Resources {
		/// <summary>
		/// Any path gives a new blank clip named after that path; Unity gives null for an asset it
		/// lacks.
		/// </summary>
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}

	// Kept in a file so that they outlive the run; PLAYERPREFS_FILE names another file.
	public static class PlayerPrefs {
		static string FileName { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt"; } }

		static Dictionary<string, int> Read() {
			if (!File.Exists(FileName))
				return new Dictionary<string, int>();
			return File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
		}

		public static int GetInt(string key) {
			int v;
			return Read().TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value) {
			var all = Read();
			all[key] = value;
			File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class Application {
		public static int targetFrameRate;
		public static void LoadLevel(string name) {
			Engine.Log(null, "loads level " + name);
			Engine.levelToLoad = name;
		}
		/// <summary>
		/// Only logs here; Unity opens the address.
		/// </summary>
		public static void OpenURL(string url) { Engine.Log(null, "opens " + url); }
		public static void ExternalCall(string functionName, params object[] args) {
			Engine.Log(null, "page call " + functionName + "(" + string.Join(", ", args) + ")");
		}
		public static void ExternalEval(string script) { Engine.Log(null, "page script " + script); }
	}
}
