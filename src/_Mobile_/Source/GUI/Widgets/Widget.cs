using System;
using UnityEngine;

/// <summary>
/// Helpers for whole GUI trees: handing the GUI camera to the widgets, and enabling or
/// disabling the components of a branch by kind.
/// </summary>
public static class Widget
{
	[Flags]
	public enum ComponentMask
	{
		Renderer = 1,
		Collider = 2,
		Camera = 4,
		SpriteButton = 8,
		All = Renderer | Collider | Camera | SpriteButton,
		AllButCamera = All & ~Camera,
		AllButRendererCamera = All & ~(Renderer | Camera)
	}

	/// <summary>
	/// Makes the pointable widgets of the scene find their pointer through the GUI camera.
	/// </summary>
	public static void InitializePointableWidgets(Camera guiCamera)
	{
		foreach(PointableWidget widget in UnityEngine.Object.FindObjectsOfType(typeof(PointableWidget)))
		{
			widget.viewCamera = guiCamera;
		}
	}

	/// <summary>
	/// Sprite stretchers would fit sprites to the GUI camera's view; this game has none.
	/// </summary>
	public static void InitializeTk2dSpriteStretchers(Camera guiCamera)
	{
	}

	/// <summary>
	/// Makes the screen edge layouts of the scene place their anchors for the GUI camera.
	/// </summary>
	public static void InitializeScreenEdgeLayouts(Camera guiCamera)
	{
		foreach(ScreenEdgeLayout layout in UnityEngine.Object.FindObjectsOfType(typeof(ScreenEdgeLayout)))
		{
			layout.GUICamera = guiCamera;
		}
	}

	/// <summary>
	/// Enables or disables the components of the kinds in the mask on the branch and all below it:
	/// what shows (renderers, cameras) and what takes the pointer (colliders, sprite buttons). The branch's
	/// other behaviours (its button handlers) stay enabled, so a hidden dialog keeps its state.
	/// </summary>
	public static void SetEnabledBranch(Transform branch, ComponentMask mask, bool isEnabled)
	{
		foreach(Component component in branch.GetComponentsInChildren<Component>(true))
		{
			if(component is Renderer)
			{
				if((mask & ComponentMask.Renderer) != 0)
					((Renderer)component).enabled = isEnabled;
			}
			else if(component is Collider)
			{
				if((mask & ComponentMask.Collider) != 0)
					((Collider)component).enabled = isEnabled;
			}
			else if(component is Camera)
			{
				if((mask & ComponentMask.Camera) != 0)
					((Camera)component).enabled = isEnabled;
			}
			else if(component is SpriteButton)
			{
				if((mask & ComponentMask.SpriteButton) != 0)
					((SpriteButton)component).enabled = isEnabled;
			}
		}
	}

	public static void SetEnabledBranchAll(this Transform branch, bool isEnabled)
	{
		SetEnabledBranch(branch, ComponentMask.All, isEnabled);
	}
}
