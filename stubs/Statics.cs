// Stand-in for the Unity engine (UnityEngine): time, input, levels, saved values, the log,
// 2D ray casts and the coroutine waits that the scripts call. The engine's work is in Engine.cs.
using System;
using StandIn;

namespace UnityEngine {
	public static class Time {
		public static float timeScale {
			get { return Engine.timeScale; }
			set { Engine.timeScale = value; }
		}

		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public enum KeyCode {
		Escape,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow
	}

	public enum TouchPhase {
		Began,
		Ended
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		/// <summary>True in the one frame after the key goes down.</summary>
		public static bool GetKeyDown(KeyCode key) {
			return Engine.keysDown.Contains(key);
		}

		public static int touchCount { get { return Engine.touch.HasValue ? 1 : 0; } }

		public static Touch GetTouch(int index) {
			if (index != 0 || !Engine.touch.HasValue) {
				throw new ArgumentException("Index out of bounds.");
			}
			return Engine.touch.Value;
		}
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.level; } }
		public static string loadedLevelName { get { return Engine.LevelName(Engine.level); } }

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Engine.pendingLoad = index;
		}

		public static void LoadLevel(string name) {
			Engine.pendingLoad = Engine.LevelIndex(name);
		}

		public static void Quit() {
			Engine.Quit = true;
		}
	}

	/// <summary>Whole numbers kept while the program runs.</summary>
	public static class PlayerPrefs {
		public static int GetInt(string key, int defaultValue) {
			int value;
			return Engine.prefs.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Engine.prefs[key] = value;
		}
	}

	/// <summary>The log goes to standard error; nothing is drawn.</summary>
	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir) {
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		/// <summary>The nearest active collider that the segment crosses, one holding the origin included.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) {
			float length = direction.magnitude;
			Vector2 step = length > 0 ? direction * (1 / length) : Vector2.zero;
			RaycastHit2D hit = new RaycastHit2D();
			float nearest = float.MaxValue;
			foreach (Collider2D c in Engine.Colliders()) {
				Vector3 box = c.transform.position;
				float enter = 0;
				float exit = distance;
				if (Slab(origin.x, step.x, box.x, ref enter, ref exit) && Slab(origin.y, step.y, box.y, ref enter, ref exit) && enter < nearest) {
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit;
		}

		/// <summary>Narrows the part of the ray inside the box's extent along one axis.</summary>
		static bool Slab(float origin, float step, float centre, ref float enter, ref float exit) {
			if (Math.Abs(step) < 1e-7f) {
				return Math.Abs(origin - centre) <= 0.5f;
			}
			float t1 = (centre - 0.5f - origin) / step;
			float t2 = (centre + 0.5f - origin) / step;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}
	}

	/// <summary>Waits in game time, which Time.timeScale scales.</summary>
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate {
	}
}
