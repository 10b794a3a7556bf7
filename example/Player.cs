using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

namespace BridgeConstructorStart
{
	/// <summary>
	/// Plays the Unity player's part: registers the scene builders, loads the entry scene, steps the loop
	/// and turns typed commands (one a line) into mouse, key and frame input.
	/// </summary>
	public static class Player
	{
		public const int StartFrames = 30;
		public const int SettleFrames = 10;
		public const int EndFrames = 60;
		public const int DragSteps = 8;

		static TextWriter _output;
		static HashSet<GameObject> _entryRoots = new HashSet<GameObject>();

		public static int Main(string[] args)
		{
			Run(Console.In, Console.Out);
			return 0;
		}

		/// <summary>Runs the game from the entry scene with the commands read from input; returns when input ends or the game quits.</summary>
		public static void Run(TextReader input, TextWriter output)
		{
			_output = output;
			string src = Scenes.FindSourceFolder();
			Directory.SetCurrentDirectory(src);	// GameCfgFile reads Cfg/game.cfg relative to the working folder
			EngineHost.Reset();
			Screen.SetResolution(1024, 768, false);
			Scenes.RegisterAll(src);
			EngineHost.LoadScene(Scenes.Entry);
			_entryRoots = new HashSet<GameObject>(Roots());
			EngineHost.Step(StartFrames);

			string line;
			while (!EngineHost.quitRequested && (line = input.ReadLine()) != null)
			{
				if (!Execute(line))
					return;
			}
			if (!EngineHost.quitRequested)
				EngineHost.Step(EndFrames);
		}

		/// <summary>Runs one command line; false once the player quits.</summary>
		public static bool Execute(string line)
		{
			string[] a = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0 || a[0].StartsWith("#"))
				return true;
			try
			{
				switch (a[0].ToLowerInvariant())
				{
				case "click": Click(F(a, 1), F(a, 2), 0); break;
				case "rclick": Click(F(a, 1), F(a, 2), 1); break;
				case "drag": Drag(F(a, 1), F(a, 2), F(a, 3), F(a, 4)); break;
				case "hold": Hold(F(a, 1), F(a, 2), (int)F(a, 3)); break;
				case "scroll": Scroll(F(a, 1)); break;
				case "press": Press(Rest(a)); break;
				case "key": Key(Rest(a)); break;
				case "wait": EngineHost.Step(a.Length > 1 ? (int)F(a, 1) : 1); break;
				case "show": Show(); break;
				case "quit":
					Application.Quit();
					return false;
				default: _output.WriteLine("unknown command: " + line.Trim()); break;
				}
			}
			catch (FormatException)
			{
				_output.WriteLine("bad arguments: " + line.Trim());
			}
			catch (IndexOutOfRangeException)
			{
				_output.WriteLine("missing arguments: " + line.Trim());
			}
			return true;
		}

		static float F(string[] a, int i)
		{
			return float.Parse(a[i], CultureInfo.InvariantCulture);
		}

		static string Rest(string[] a)
		{
			if (a.Length < 2)
				throw new IndexOutOfRangeException();
			return string.Join(" ", a, 1, a.Length - 1);
		}

		static void MoveTo(float x, float y)
		{
			Input.SetMousePosition(new Vector3(x, y, 0));
			EngineHost.Step(1);
		}

		public static void Click(float x, float y, int button)
		{
			MoveTo(x, y);
			Input.SetMouseButton(button, true);
			EngineHost.Step(1);
			Input.SetMouseButton(button, false);
			EngineHost.Step(1 + SettleFrames);
		}

		public static void Drag(float x1, float y1, float x2, float y2)
		{
			MoveTo(x1, y1);
			Input.SetMouseButton(0, true);
			EngineHost.Step(1);
			for (int i = 1; i <= DragSteps; i++)
				MoveTo(x1 + (x2 - x1) * i / DragSteps, y1 + (y2 - y1) * i / DragSteps);
			Input.SetMouseButton(0, false);
			EngineHost.Step(1 + SettleFrames);
		}

		/// <summary>Holds the left button down at a screen point for a number of frames (a long press).</summary>
		public static void Hold(float x, float y, int frames)
		{
			MoveTo(x, y);
			Input.SetMouseButton(0, true);
			EngineHost.Step(frames);
			Input.SetMouseButton(0, false);
			EngineHost.Step(1 + SettleFrames);
		}

		/// <summary>Turns the mouse wheel by an amount for one frame (the "Mouse ScrollWheel" axis).</summary>
		public static void Scroll(float amount)
		{
			Input.SetAxis("Mouse ScrollWheel", amount);
			EngineHost.Step(1);
			Input.SetAxis("Mouse ScrollWheel", 0);
			EngineHost.Step(1 + SettleFrames);
		}

		/// <summary>Clicks the screen point of the named active object's collider centre, seen through the camera that renders its layer.</summary>
		public static void Press(string name)
		{
			GameObject go = null;
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			{
				if (t.name == name && (go == null || IsClickable(t.gameObject) && !IsClickable(go)))
					go = t.gameObject;
			}
			if (go == null)
				go = GameObject.Find(name);	// a path
			if (go == null)
			{
				_output.WriteLine("press: no active object '" + name + "'");
				return;
			}
			Collider collider = go.GetComponent<Collider>();
			Camera camera = CameraFor(go.layer);
			if (collider == null || camera == null)
			{
				_output.WriteLine("press: '" + name + "' has " + (collider == null ? "no collider" : "no camera that sees its layer"));
				return;
			}
			Vector3 p = camera.WorldToScreenPoint(collider.bounds.center);
			Click(p.x, p.y, 0);
		}

		static bool IsClickable(GameObject go)
		{
			Collider collider = go.GetComponent<Collider>();
			return collider != null && collider.enabled;
		}

		static Camera CameraFor(int layer)
		{
			Camera best = null;
			foreach (Camera c in UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			{
				if (c.enabled && (c.cullingMask & (1 << layer)) != 0 && (best == null || c.depth > best.depth))
					best = c;
			}
			return best;
		}

		/// <summary>Presses a key or named button, or several held together ("LeftControl+L").</summary>
		public static void Key(string name)
		{
			string[] names = name.Split('+');
			foreach (string n in names)
				SetKey(n, true);
			EngineHost.Step(1);
			foreach (string n in names)
				SetKey(n, false);
			EngineHost.Step(1 + SettleFrames);
		}

		static void SetKey(string name, bool down)
		{
			KeyCode key;
			if (Enum.TryParse(name, true, out key))
				Input.SetKey(key, down);
			else
				Input.SetButton(name, down);
		}

		static List<GameObject> Roots()
		{
			var roots = new List<GameObject>();
			foreach (Transform t in UnityEngine.Object.FindObjectsOfType(typeof(Transform)))
			{
				if (t.parent == null)
					roots.Add(t.gameObject);
			}
			return roots;
		}

		/// <summary>Prints the loaded scene's active objects as a tree, with their labels' texts.</summary>
		public static void Show()
		{
			_output.WriteLine("scene " + Application.loadedLevelName);
			bool inEntry = Application.loadedLevelName == Scenes.Entry;
			foreach (GameObject root in Roots())
			{
				if (inEntry || !_entryRoots.Contains(root))
					Show(root.transform, 1);
			}
			string[] drawn = GUI.drawnTexts;	// what OnGUI drew in the last frame (debug tools)
			if (drawn.Length > 0)
				_output.WriteLine("  OnGUI \"" + string.Join("\" \"", drawn).Replace("\n", "\\n") + "\"");
		}

		static void Show(Transform t, int depth)
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			Renderer renderer = t.GetComponent<Renderer>();
			if (renderer == null || renderer.enabled)	// what the game hides by its renderer is not listed, its children may be
			{
				string line = new string(' ', 2 * depth) + t.name;
				Button button = t.GetComponent<Button>();
				if (button != null)
					line += button.enabled && button.isEnabled && IsClickable(t.gameObject) ? " [button]" : " [button, disabled]";
				tk2dTextMesh label = t.GetComponent<tk2dTextMesh>();
				if (label != null)
					line += " \"" + (label.text ?? string.Empty).Replace("\n", "\\n") + "\"";
				Collider collider = t.GetComponent<Collider>();
				Camera camera = CameraFor(t.gameObject.layer);
				if (collider != null && camera != null)
				{
					Vector3 p = camera.WorldToScreenPoint(collider.bounds.center);
					if (p.z > 0 && p.x >= 0 && p.y >= 0 && p.x <= Screen.width && p.y <= Screen.height)
						line += string.Format(CultureInfo.InvariantCulture, " @{0:0},{1:0}", p.x, p.y);
				}
				_output.WriteLine(line);
			}
			for (int i = 0; i < t.childCount; i++)
				Show(t.GetChild(i), depth + 1);
		}
	}
}
