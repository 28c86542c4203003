// Plays the engine's part for the scripts, and no more: it builds the scene they look up, fills
// the inspector's empty fields, lays out the player's data, runs the frame loop on commands typed
// one a line, and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Player
{
	/// <summary>Seconds a frame.</summary>
	const float Step = 1f / 30f;
	/// <summary>Frames that a user leaves after a click or a tap: half a second, past the double-click delay.</summary>
	const int Pause = 15;
	/// <summary>Frames that a drag, swipe, pan or pinch moves over.</summary>
	const int Moves = 10;

	static CameraMovHeartPrev cameraScript;
	static ObjRotHeartPrev rotationScript;
	/// <summary>The parts and pins, in the order of the scene.</summary>
	public static readonly List<GameObject> items = new List<GameObject>();
	static Vector2[] fingers = new Vector2[0];
	static int frames;

	public static void Main(string[] args)
	{
		Load(args.Length > 0 ? args[0] : "OSXPlayer", args.Length > 1 ? args[1] : "Generic device");
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Run(line);
		}
		// The end of input quits the player, which destroys the scene's scripts.
		cameraScript.OnDestroy();
	}

	/// <summary>Sets up the player for the platform, builds the scene, starts the scripts and runs the first frame.</summary>
	public static void Load(string platform, string deviceModel)
	{
		Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform);
		SystemInfo.deviceModel = deviceModel;
		Application.dataPath = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
		Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "heart-viewer")).FullName;
		bool touch = Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer;
		Screen.width = touch ? 1920 : 1280;
		Screen.height = touch ? 1080 : 800;
		Screen.dpi = touch ? 320f : 96f;
		Screen.fullScreen = touch;
		Screen.currentResolution = new Resolution { width = Screen.width, height = Screen.height };
		Time.time = 0f;
		Input.touches = new Touch[0];
		Input.keysHeld.Clear();
		Input.axes.Clear();
		Input.mousePosition = Vector2.zero;
		Array.Clear(Input.mouseHeld, 0, 3);
		Array.Clear(Input.mouseHeldBefore, 0, 3);
		GUI.enabled = true;
		GUI.color = new Color(1f, 1f, 1f);
		frames = 0;
		BuildScene();
		cameraScript.Awake();
		rotationScript.Awake();
		cameraScript.Start();
		Frame();
	}

	static void BuildScene()
	{
		GameObject.ClearScene();
		items.Clear();
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera>();
		cameraScript = camera.AddComponent<CameraMovHeartPrev>();
		GameObject center = new GameObject("CenterObj");
		rotationScript = center.AddComponent<ObjRotHeartPrev>();
		Transform parent = Child("ParentObj", center.transform);
		Transform full = Child("Hea_M1", parent), section = Child("Hea_M2", parent);
		// The name of each part and pin is its id in Heart.sqlite.
		Item("1", "heartModels", full, new Vector3(-1.4f, 0.6f, 0f), new Vector3(2f, 2f, 2f));
		Item("2", "heartModels", full, new Vector3(1.4f, 1f, 0.8f), new Vector3(2f, 1.5f, 1.5f));
		Item("3", "heartModels", full, new Vector3(-0.6f, -1.2f, -0.6f), new Vector3(2.2f, 2.2f, 1.8f));
		Item("4", "heartModels", full, new Vector3(1.2f, -1.6f, 0.2f), new Vector3(2.2f, 2.6f, 2.2f));
		Item("5", "heartModels", full, new Vector3(0.3f, 2.6f, 0.2f), new Vector3(0.8f, 2f, 0.8f));
		Item("6", "heartModels", full, new Vector3(-0.5f, 2.3f, -0.7f), new Vector3(0.8f, 1.6f, 0.8f));
		Item("7", "heartModels", section, new Vector3(0.2f, -1f, 0f), new Vector3(0.4f, 3f, 2f));
		Item("8", "heartModels", section, new Vector3(-1f, 0f, 0f), new Vector3(1.2f, 0.3f, 1.2f));
		Item("9", "heartModels", section, new Vector3(1.2f, 0.2f, 0.2f), new Vector3(1.2f, 0.3f, 1.2f));
		Item("10", "heartModels", section, new Vector3(1.4f, -1.8f, 0.2f), new Vector3(1.8f, 2.2f, 2f));
		Item("101", "heartModel_pins", parent, new Vector3(-1.6f, 1.6f, -1.1f), new Vector3(0.3f, 0.3f, 0.3f));
		Item("102", "heartModel_pins", parent, new Vector3(1.6f, -2.9f, -0.9f), new Vector3(0.3f, 0.3f, 0.3f));
		Item("103", "heartModel_pins", parent, new Vector3(0f, 2.8f, -0.5f), new Vector3(0.3f, 0.3f, 0.3f));
		Item("104", "heartModel_pins", parent, new Vector3(0.2f, -0.6f, -1.6f), new Vector3(0.3f, 0.3f, 0.3f));
		new GameObject("DummyCenterObj");
		new GameObject("RelativeCenterObj");
		// The inspector's values: a blank placeholder for each empty texture, an empty GUIContent for each null one.
		foreach (var field in typeof(CameraMovHeartPrev).GetFields().Where(f => !f.IsStatic && f.GetValue(cameraScript) == null))
		{
			if (field.FieldType == typeof(Texture2D)) field.SetValue(cameraScript, new Texture2D(64, 64) { name = field.Name });
			if (field.FieldType == typeof(GUIContent)) field.SetValue(cameraScript, new GUIContent());
		}
	}

	static Transform Child(string name, Transform parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		return child.transform;
	}

	static void Item(string name, string tag, Transform parent, Vector3 position, Vector3 size)
	{
		GameObject item = Child(name, parent).gameObject;
		item.tag = tag;
		item.transform.position = position;
		item.AddComponent<Renderer>().size = size;
		item.AddComponent<Collider>();
		items.Add(item);
	}

	/// <summary>One frame: Update, LateUpdate, then the GUI pass; the axes and touches last that frame.</summary>
	public static void Frame()
	{
		Time.deltaTime = Step;
		Time.time += Step;
		cameraScript.Update();
		rotationScript.Update();
		cameraScript.LateUpdate();
		GUI.drawn.Clear();
		cameraScript.OnGUI();
		Array.Copy(Input.mouseHeld, Input.mouseHeldBefore, 3);
		Input.axes.Clear();
		Input.touches = new Touch[0];
		frames++;
	}

	/// <summary>Runs one command; points are screen pixels from the top left.</summary>
	public static void Run(string line)
	{
		string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		float[] n = word.Skip(1).Select(w => float.TryParse(w, out float v) ? v : float.NaN).ToArray();
		switch (word[0])
		{
			case "click": Click(n[0], n[1]); Idle(Pause); break;
			case "dblclick": Click(n[0], n[1]); Click(n[0], n[1]); Idle(Pause); break;
			case "drag": Drag(n[0], n[1], n[2], n[3], word.Contains("right") ? 1 : 0, word.Contains("ctrl")); break;
			case "scroll": Input.axes["Mouse ScrollWheel"] = n[0] * 0.1f; Frame(); break;
			case "tap": Tap(n[0], n[1]); Idle(Pause); break;
			case "dbltap": Tap(n[0], n[1]); Tap(n[0], n[1]); Idle(Pause); break;
			case "swipe": Fingers(n[0], n[1], n[2], n[3], 0f); break;
			case "pan2": Fingers(n[0], n[1], n[2], n[3], 200f); break;
			case "pinch": Pinch(n[0], n[1], n[2]); break;
			case "resize": Screen.width = (int)n[0]; Screen.height = (int)n[1]; Screen.fullScreen = cameraScript.isTouchDevice; Frame(); break;
			case "fullscreen": Screen.fullScreen = true; Frame(); break;
			case "wait": Idle((int)n[0]); break;
			case "screen": Print(); break;
			default: Console.WriteLine("commands: click X Y, dblclick X Y, drag X1 Y1 X2 Y2 [right|ctrl], scroll N, tap X Y, dbltap X Y, swipe X1 Y1 X2 Y2, pan2 X1 Y1 X2 Y2, pinch X Y D, resize W H, fullscreen, wait N, screen"); break;
		}
	}

	static Vector2 At(float x, float y) => new Vector2(x, Screen.height - y);

	static void Idle(int count)
	{
		for (int i = 0; i < count; i++) Frame();
	}

	static void Mouse(bool held, Vector2 at, int button = 0)
	{
		Input.mousePosition = at;
		Input.mouseHeld[button] = held;
	}

	static void Click(float x, float y)
	{
		Mouse(true, At(x, y));
		Frame();
		Mouse(false, At(x, y));
		Frame();
	}

	static void Drag(float x1, float y1, float x2, float y2, int button, bool ctrl)
	{
		if (ctrl) Input.keysHeld.Add(KeyCode.LeftControl);
		Mouse(true, At(x1, y1), button);
		Frame();
		for (int i = 1; i <= Moves; i++)
		{
			Vector3 before = Input.mousePosition;
			Mouse(true, At(x1 + (x2 - x1) * i / Moves, y1 + (y2 - y1) * i / Moves), button);
			// The engine's mouse axes: the movement in pixels times a sensitivity of 0.1.
			Input.axes["Mouse X"] = (Input.mousePosition.x - before.x) * 0.1f;
			Input.axes["Mouse Y"] = (Input.mousePosition.y - before.y) * 0.1f;
			Frame();
		}
		Mouse(false, At(x2, y2), button);
		Frame();
		Input.keysHeld.Clear();
	}

	/// <summary>A frame of touches; the first finger also reaches the GUI as a press, as on a phone.</summary>
	static void Touches(TouchPhase phase, params Vector2[] at)
	{
		Input.touches = at.Select((p, i) => new Touch { phase = phase, position = p, deltaPosition = phase == TouchPhase.Began ? Vector2.zero : p - fingers[i] }).ToArray();
		fingers = at;
		Mouse(phase == TouchPhase.Began || phase == TouchPhase.Moved, at[0]);
		Frame();
	}

	static void Tap(float x, float y)
	{
		Touches(TouchPhase.Began, At(x, y));
		Touches(TouchPhase.Ended, At(x, y));
	}

	/// <summary>A swipe with one finger, or with a second finger that far to the right, moving together.</summary>
	static void Fingers(float x1, float y1, float x2, float y2, float second)
	{
		Vector2[] Place(float x, float y) => second > 0f ? new[] { At(x, y), At(x + second, y) } : new[] { At(x, y) };
		Gesture(t => Place(x1 + (x2 - x1) * t, y1 + (y2 - y1) * t));
	}

	/// <summary>Two fingers on a line through the point, spreading by the distance, or closing when it is negative.</summary>
	static void Pinch(float x, float y, float distance)
	{
		float start = 50f + Math.Max(0f, -distance) / 2f;
		Gesture(t => new[] { At(x - start - distance / 2f * t, y), At(x + start + distance / 2f * t, y) });
	}

	/// <summary>The fingers land where place(0) puts them, move over the frames to place(1) and lift.</summary>
	static void Gesture(Func<float, Vector2[]> place)
	{
		Touches(TouchPhase.Began, place(0f));
		for (int i = 1; i <= Moves; i++) Touches(TouchPhase.Moved, place((float)i / Moves));
		Touches(TouchPhase.Ended, place(1f));
		Frame();
	}

	/// <summary>Prints the last frame: the controls that the GUI drew, the poses, and the parts and pins.</summary>
	static void Print()
	{
		Console.WriteLine($"frame {frames}, {Application.platform}, screen {Screen.width}x{Screen.height}{(Screen.fullScreen ? " full screen" : "")}");
		foreach (DrawnControl c in GUI.drawn)
		{
			Console.WriteLine($"  {c.kind} {c.rect} \"{c.text.Replace("\n", "\\n")}\" {c.background}{(c.enabled ? "" : " disabled")}");
		}
		Console.WriteLine($"GUI alpha {GUI.color.a:F1}");
		Console.WriteLine($"camera {Camera.main.transform.position}, ParentObj {GameObject.Find("ParentObj").transform.position}, CenterObj rotation {GameObject.Find("CenterObj").transform.rotation}");
		foreach (GameObject item in items)
		{
			Vector3 shown = Camera.main.WorldToScreenPoint(item.transform.position);
			string where = item.activeInHierarchy && shown.z > 0f ? $" at ({shown.x:F0}, {Screen.height - shown.y:F0})" : "";
			Console.WriteLine($"  {item.tag} {item.name} {(item.activeInHierarchy ? "shown" : "hidden")} {item.renderer.material.color}{where}");
		}
	}
}
