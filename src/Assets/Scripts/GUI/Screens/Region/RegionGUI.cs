using UnityEngine;

/// <summary>
/// The region screen: its "Map" (level choice, RegionMapButtonHandler) and the dialog that loads a
/// saved bridge of the chosen level (LoadBridgeButtonHandler). One of the two is shown at a time.
/// </summary>
[AddComponentMenu("TordeRel/Bridge/GUI/Screens/Region/RegionGUI")]
public class RegionGUI : MonoBehaviour
{
	private const Widget.ComponentMask _visibleMask = Widget.ComponentMask.Renderer | Widget.ComponentMask.Collider | Widget.ComponentMask.SpriteButton;

	public LoadBridgeButtonHandler loadBridge;

	private RegionMapButtonHandler _map;

	private void Start()
	{
		ReferenceChecker.Check<LoadBridgeButtonHandler>(gameObject, loadBridge);
		_map = transform.Find("Map").GetComponent<RegionMapButtonHandler>();
		loadBridge.isUsedInRegionScreen = true;
		loadBridge.regionMapButtonHandler = _map;
		SetMapState();
	}

	public void SetMapState()
	{
		Widget.SetEnabledBranch(loadBridge.transform, _visibleMask, false);
		Widget.SetEnabledBranch(_map.transform, _visibleMask, true);
		_map.UpdateLevelButtons();
	}

	public void SetLoadState()
	{
		Widget.SetEnabledBranch(_map.transform, _visibleMask, false);
		Widget.SetEnabledBranch(loadBridge.transform, _visibleMask, true);
		loadBridge.OnEnter(SingletonMonoBehaviour<RegionLoader>.Instance.currentRegion, _map.level, -1);
	}
}
