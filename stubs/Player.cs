// Stand-in for the engine's player: input, screen, time, platform, logging and file reads.
// Not the engine: the host sets what the player would (platform, screen, input, time).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }

	public enum DeviceOrientation { Unknown }

	public enum KeyCode { LeftControl, RightControl }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		/// <summary>Pixels, y from the bottom.</summary>
		public static Vector3 mousePosition;
		/// <summary>For the host: which buttons are held this frame and which were held the frame before.</summary>
		public static readonly bool[] mouseHeld = new bool[3], mouseHeldBefore = new bool[3];
		public static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButton(int button) => mouseHeld[button];
		public static bool GetMouseButtonDown(int button) => mouseHeld[button] && !mouseHeldBefore[button];
		public static bool GetMouseButtonUp(int button) => !mouseHeld[button] && mouseHeldBefore[button];
		public static bool GetKey(KeyCode key) => keysHeld.Contains(key);
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0f;
	}

	public struct Resolution
	{
		public int width, height;
	}

	public static class Screen
	{
		public static int width, height;
		public static float dpi;
		public static bool fullScreen;
		public static Resolution currentResolution;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Application
	{
		public static RuntimePlatform platform;
		public static string dataPath, persistentDataPath;
		public static string streamingAssetsPath => dataPath + "/StreamingAssets";

		/// <summary>Prints the address instead of opening it.</summary>
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class SystemInfo
	{
		public static string deviceModel = "";
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>Reads a local file; an address jar:file://PATH!/ENTRY is read as the file PATH/ENTRY.</summary>
	public class WWW
	{
		public readonly byte[] bytes;
		public bool isDone => true;

		public WWW(string url)
		{
			bytes = File.ReadAllBytes(url.Replace("jar:file://", "").Replace("!/", "/"));
		}
	}
}
