/*
 * Holds shared animation curves that other scripts read through the singleton.
 */
using UnityEngine;

public class AnimationCurvesManager : SingletonMonoBehaviour<AnimationCurvesManager> {
	
	public AnimationCurve tutorialInit;
	public AnimationCurve tutorialDestroy;
	public AnimationCurve tutorialHighLightButton;
	
}
