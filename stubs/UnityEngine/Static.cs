// A plain stand-in for the Unity engine, which can't be had here: input, time, chance and the
// application that the game's scripts call, written from their calls. Keys are pressed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, Mouse0 }

	public static class Input {
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

		public static void Press(KeyCode key) {
			held.Add(key);
			down.Add(key);
		}

		public static void Release(KeyCode key) { held.Remove(key); }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKey(string name) { return GetKey((KeyCode)Enum.Parse(typeof(KeyCode), name, true)); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		// "Horizontal" or "Vertical".
		public static float GetAxis(string axisName) {
			bool h = axisName == "Horizontal";
			return (GetKey(h ? KeyCode.D : KeyCode.W) || GetKey(h ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0)
				- (GetKey(h ? KeyCode.A : KeyCode.S) || GetKey(h ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0);
		}

		// "Fire1", the only button.
		public static bool GetButtonDown(string buttonName) { return GetKeyDown(KeyCode.Mouse0) || GetKeyDown(KeyCode.LeftControl); }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Random {
		static System.Random chance = new System.Random();

		// The max is never given, as in the engine.
		public static int Range(int min, int max) { return max > min ? chance.Next(min, max) : min; }
		public static float Range(float min, float max) { return min + (float)chance.NextDouble() * (max - min); }
	}

	// There are no scenes or browser here: each call says what it would do.
	public static class Application {
		public static string loadedLevelName { get; internal set; }

		public static void LoadLevel(string name) {
			loadedLevelName = name;
			Console.WriteLine("Loading level " + name);
		}

		public static void Quit() { Console.WriteLine("Quit"); }
		public static void OpenURL(string url) { Console.WriteLine("Opening URL " + url); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		public static bool showCursor = true;
		public static int width = 800, height = 600;
	}
}
