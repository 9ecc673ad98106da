// Stand-in for the Unity engine's values and services (UnityEngine), which can't run here: vectors, input,
// the log, PlayerPrefs kept in memory for the run, sound sources that only keep their state, and an
// Application that prints the URL it is asked to open and loads blank placeholder scenes.
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b) {
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString() {
			return System.FormattableString.Invariant($"({x}, {y}, {z})");
		}
	}

	public struct Quaternion {

		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public enum KeyCode {
		Escape
	}

	public static class Input {

		public static bool GetKeyDown(KeyCode key) {
			return Engine.keysDown.Contains(key);
		}
	}

	public static class Debug {

		public static void Log(object message) {
			System.Console.WriteLine(message);
		}

		public static void LogError(object message) {
			System.Console.WriteLine("Error: " + message);
		}
	}

	public static class PlayerPrefs {

		internal static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			values[key] = value;
		}

		public static void Save() {
		}
	}

	public class AudioSource : Behaviour {

		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
		}

		public void Stop() {
			isPlaying = false;
		}
	}

	public static class Application {

		/// <summary>
		/// No browser here: the URL is printed.
		/// </summary>
		public static void OpenURL(string url) {
			System.Console.WriteLine("OpenURL " + url);
		}

		/// <summary>
		/// Loads a blank placeholder scene: a RootScene root that keeps the scene's name on a child.
		/// The load is done at once, so yielding the operation waits one frame.
		/// </summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName) {
			System.Console.WriteLine("LoadLevelAdditiveAsync " + levelName);
			GameObject root = new GameObject("RootScene");
			new GameObject(levelName).transform.parent = root.transform;
			return new AsyncOperation();
		}
	}

	public sealed class AsyncOperation {
	}
}
