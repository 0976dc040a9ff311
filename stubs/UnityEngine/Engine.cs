// Stand-in for the Unity engine's API, written from the scripts' calls: input, scenes, resources, time, log.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode {
		Joystick1Button0, Joystick1Button2, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7,
		Joystick2Button0, Joystick2Button2, Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7
	}

	// Read from the state that the host sets; Down and Up hold for the first frame after the change
	public static class Input {

		internal static Dictionary<string, float> axes = new Dictionary<string, float> ();
		internal static HashSet<KeyCode> held = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> released = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode> ();
		internal static HashSet<KeyCode> up = new HashSet<KeyCode> ();

		public static float GetAxis (string axisName) {
			float value;
			axes.TryGetValue (axisName, out value);
			return value;
		}

		public static bool GetKey (KeyCode key) {
			return held.Contains (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return down.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return up.Contains (key);
		}
	}

	public static class Application {

		// The scene goes and the named one is built at the end of the frame
		public static void LoadLevel (string name) {
			Host.nextScene = name;
		}

		public static void Quit () {
			Host.Quit = true;
		}
	}

	public static class Resources {

		public static Object Load (string path) {
			Object resource;
			Host.resources.TryGetValue (path, out resource);
			return resource;
		}

		public static T Load<T> (string path) where T : Object {
			return Load (path) as T;
		}
	}

	public static class Time {

		public static float deltaTime {
			get { return 1 / 60f; }
		}
	}

	public static class Debug {

		public static void Log (object message) {
			Console.WriteLine (message);
		}
	}
}
