// Stand-in for Unity Standard Assets' water (WaterBase, WaterQuality; this game's copy adds None below Low): the water's quality setting and edge blending, kept as set (rendering is plain here).
using UnityEngine;

public enum WaterQuality
{
	High = 2,
	Medium = 1,
	Low = 0,
	None = -1,
}

public class WaterBase : MonoBehaviour
{
	public WaterQuality waterQuality = WaterQuality.High;
	public bool edgeBlend = true;
}
