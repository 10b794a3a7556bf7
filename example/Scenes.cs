using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace BridgeConstructorStart
{
	/// <summary>
	/// The scenes that Unity would load from scene files: one builder per scene name. A builder makes only the
	/// objects that the scene's components look up or are handed, with the game's own components, blank art
	/// and the inspector values the code needs. Roots stay inactive until the whole scene is made, so each
	/// component has its inspector values before its Awake, as in a loaded scene.
	/// </summary>
	public static partial class Scenes
	{
		public const string Entry = "EntryScene";

		static string _src;
		static List<GameObject> _roots;

		/// <summary>The folder holding the game's data (Cfg/game.cfg, Data/...): src/ found upwards from the working folder, the program's folder or the folder this file was built from.</summary>
		public static string FindSourceFolder([CallerFilePath] string builtFrom = "")
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, Path.GetDirectoryName(builtFrom) })
			{
				if (string.IsNullOrEmpty(start))
					continue;
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					if (File.Exists(Path.Combine(d.FullName, "Cfg", "game.cfg")) && Directory.Exists(Path.Combine(d.FullName, "Data")))
						return d.FullName;
					string src = Path.Combine(d.FullName, "src");
					if (File.Exists(Path.Combine(src, "Cfg", "game.cfg")))
						return src;
				}
			}
			throw new DirectoryNotFoundException("src/ with Cfg/game.cfg not found above " + AppContext.BaseDirectory);
		}

		public static void RegisterAll(string src)
		{
			_src = src;
			_levelInfo = null;
			Register(Entry, BuildEntry);
			Register("MenuLoadingScreen", BuildLoadingScreen);
			Register("LevelLoadingScreen", BuildLoadingScreen);
			Register("StartMenu", BuildStartMenu);
			Register("Credits", BuildCredits);
			Register("ExitConfirmation", delegate { BuildConfirmation<ExitConfirmationButtonHandler>("ExitConfirmation", "LC_Exit_Question"); });
			Register("RestartConfirmation", delegate { BuildConfirmation<RestartConfirmationButtonHandler>("RestartConfirmation", "LC_Restart_Question"); });
			Register("Overview", BuildOverview);
			for (int r = 0; r < RegionLoader.REGION_COUNT; r++)
			{
				int region = r;
				Register(RegionLoader.GetRegionIdentifier(region), delegate { BuildRegion(region); });
				for (int l = 0; l < LevelLoader.LEVEL_COUNT; l++)
				{
					int level = l;
					Register(RegionLoader.GetRegionIdentifier(region) + LevelLoader.GetLevelIdentifier(level), delegate { BuildLevel(region, level); });
				}
			}
		}

		static void Register(string name, Action build)
		{
			EngineHost.RegisterScene(name, delegate
			{
				_roots = new List<GameObject>();
				build();
				foreach (GameObject root in _roots)
					root.SetActive(true);
				_roots = null;
			});
		}

		static TextAsset Data(string file)
		{
			return new TextAsset(File.ReadAllText(Path.Combine(_src, "Data", file)));
		}

		// ---------------------------------------------------------------- helpers

		/// <summary>A root object, activated once the scene is made.</summary>
		static GameObject Root(string name, string tag = null)
		{
			GameObject go = new GameObject(name);
			go.SetActive(false);
			_roots.Add(go);
			if (tag != null)
				go.tag = tag;
			return go;
		}

		/// <summary>A holder for prefabs: it stays inactive, its children are the prefabs (active themselves, so their clones are).</summary>
		static GameObject Prefabs()
		{
			GameObject go = new GameObject("Prefabs");
			go.SetActive(false);
			return go;
		}

		static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			go.transform.localPosition = new Vector3(x, y, z);
			go.layer = parent.layer;
			return go;
		}

		static T Add<T>(GameObject go) where T : Component
		{
			T c = go.GetComponent<T>();
			if (c == null)
				c = go.AddComponent<T>();
			return c;
		}

		static T Add<T>(GameObject parent, string name, float x = 0, float y = 0, float z = 0) where T : Component
		{
			return Add<T>(Make(name, parent, x, y, z));
		}

		/// <summary>A GUI root on the GUI layer with its camera.</summary>
		static GameObject Gui(string name)
		{
			GameObject gui = Root(name);
			gui.layer = LayerMask.NameToLayer("GUI");
			GuiCamera(gui);
			return gui;
		}

		/// <summary>The orthographic "Camera" child of a GUI root (one world unit a pixel, centred), which buttons below find.</summary>
		static Camera GuiCamera(GameObject gui)
		{
			Camera camera = Add<Camera>(gui, "Camera", 0, 0, -100);
			camera.gameObject.tag = "GUICamera";
			camera.orthographic = true;
			camera.orthographicSize = Screen.height / 2f;
			camera.nearClipPlane = 1;
			camera.farClipPlane = 200;
			camera.depth = 10;
			camera.cullingMask = 1 << gui.layer;
			return camera;
		}

		/// <summary>A text label; an identifier text (LC_...) is localized by its LocalizedLabel.</summary>
		static tk2dTextMesh Label(string name, GameObject parent, float x, float y, string text)
		{
			GameObject go = Make(name, parent, x, y);
			tk2dTextMesh label = Add<tk2dTextMesh>(go);	// with its MeshRenderer
			label.text = text;
			if (text.StartsWith("LC_"))
				Add<LocalizedLabel>(go);
			return label;
		}

		/// <summary>A sprite button with its collider (w x h) and an optional label child; the handler is found among its parents.</summary>
		static SpriteButton Button(string name, GameObject parent, float x, float y, float w = 240, float h = 48, string text = null)
		{
			GameObject go = Sprite(name, parent, x, y);
			SpriteButton button = Add<SpriteButton>(go);
			button.inputAxisName = string.Empty;
			Add<BoxCollider>(go).size = new Vector3(w, h, 1);
			if (text != null)
				Label("Label", go, 0, 0, text);
			return button;
		}

		static GameObject Sprite(string name, GameObject parent, float x = 0, float y = 0)
		{
			return Add<tk2dSprite>(parent, name, x, y).gameObject;	// with its MeshRenderer
		}
	}
}
