// Stand-in for the Unity engine's player loop (UnityEngine), which can't run here: frames with Start and
// Update, coroutines and game time, and the host-side calls that the example and the tests use.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Host side, for the example and tests only.
	/// </summary>
	public static class Engine {

		const long FrameMilliseconds = 20;

		internal static bool loading = true;

		internal static long now;

		internal static List<Coroutine> coroutines = new List<Coroutine>();

		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>();

		/// <summary>
		/// Clears the scene, game time and PlayerPrefs; what is built next counts as the loading scene
		/// and gets Awake and OnEnable at the first frame.
		/// </summary>
		public static void Clear() {
			foreach(GameObject gameObject in GameObject.all) {
				gameObject.destroyed = true;
			}
			GameObject.all.Clear();
			coroutines.Clear();
			keysPressed.Clear();
			PlayerPrefs.values.Clear();
			now = 0;
			loading = true;
		}

		public static void PressKey(KeyCode key) {
			keysPressed.Add(key);
		}

		/// <summary>
		/// Runs frames for that much game time, one frame at least.
		/// </summary>
		public static void Run(float seconds) {
			if(loading) {
				loading = false;
				foreach(GameObject gameObject in GameObject.all.ToArray()) {
					if(gameObject.transform.parent == null && gameObject.activeSelf) {
						gameObject.Propagate(true);
					}
				}
			}
			long end = now + (long)System.Math.Round(seconds * 1000);
			do {
				Frame();
			} while(now < end);
		}

		static void Frame() {
			now += FrameMilliseconds;
			keysDown = keysPressed;
			keysPressed = new HashSet<KeyCode>();
			List<Behaviour> live = new List<Behaviour>();
			foreach(GameObject gameObject in GameObject.all) {
				if(gameObject.activeInHierarchy) {
					foreach(Component component in gameObject.components) {
						Behaviour behaviour = component as Behaviour;
						if(behaviour != null && behaviour.enabled) {
							live.Add(behaviour);
						}
					}
				}
			}
			foreach(Behaviour behaviour in live) {
				if(!behaviour.started) {
					behaviour.started = true;
					behaviour.Send("Start");
				}
			}
			foreach(Behaviour behaviour in live) {
				if(behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy) {
					behaviour.Send("Update");
				}
			}
			foreach(Coroutine coroutine in coroutines.ToArray()) {
				if(!coroutine.done && coroutine.Ready()) {
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(coroutine => coroutine.done);
			keysDown.Clear();
		}
	}

	public sealed class Coroutine {

		readonly IEnumerator routine;

		object waitingFor;

		long resumeAt;

		internal bool done;

		internal Coroutine(IEnumerator routine) {
			this.routine = routine;
		}

		internal bool Ready() {
			Coroutine inner = waitingFor as Coroutine;
			return inner != null ? inner.done : Engine.now >= resumeAt;
		}

		/// <summary>
		/// Runs to the next yield: null waits a frame, WaitForSeconds game time, a Coroutine its end.
		/// </summary>
		internal void Step() {
			if(!routine.MoveNext()) {
				done = true;
				return;
			}
			waitingFor = routine.Current;
			WaitForSeconds wait = waitingFor as WaitForSeconds;
			resumeAt = Engine.now + (wait != null ? (long)System.Math.Round(wait.seconds * 1000) : 1);
		}
	}

	public sealed class WaitForSeconds {

		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
