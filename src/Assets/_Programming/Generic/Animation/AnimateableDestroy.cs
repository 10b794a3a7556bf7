/*
 * Plays a scale-in animation when the object appears and a scale-out animation before destroying
 * it, using curves fetched from AnimationCurvesManager in Start. Start remembers the authored
 * scale and shrinks the object to zero. Each Update then multiplies that scale by the current
 * curve value at the elapsed time. AnimatedDestroy switches from the intro to the outro, and the
 * object destroys itself once the outro curve ends. While either animation runs, the shared
 * BridgeController flag isTutorialAnimationRunning is held true.
 */
using UnityEngine;

public class AnimateableDestroy : MonoBehaviour {
	
	AnimationCurve animationCurveInitialize;
	AnimationCurve animationCurveDestroy;
	
	bool startAnimatedInit = true;
	bool startAnimatedDestroy;
	
	/// <summary>
	/// Authored scale, captured before it is zeroed; every curve value multiplies it.
	/// </summary>
	Vector3 initscale;
	
	float _pastedInitTime;
	float _pastedDestroyTime;
	
	
	void Start(){
		animationCurveInitialize = SingletonMonoBehaviour<AnimationCurvesManager>.Instance.tutorialInit;
		animationCurveDestroy = SingletonMonoBehaviour<AnimationCurvesManager>.Instance.tutorialDestroy;
		initscale = transform.localScale;
		transform.localScale = Vector3.zero;
	}
	
	void Update () {
		
		if(startAnimatedInit){
			SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = true;
			transform.localScale = initscale*animationCurveInitialize.Evaluate(_pastedInitTime);
			_pastedInitTime += Time.deltaTime;
			
			// The curve length is the time of its last key. For example, a last key at 0.4 s ends
			// the intro on the first frame whose elapsed time passes 0.4.
			float totalAnimationTime = animationCurveInitialize.keys[animationCurveInitialize.length-1].time;
			if(_pastedInitTime > totalAnimationTime){
				SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = false;
				startAnimatedInit = false;
				// Snaps to the exact authored scale, since the last sampled curve value need not
				// be exactly 1.
				transform.localScale = initscale;
				_pastedInitTime = 0;
			}
			
		}
		if(startAnimatedDestroy){
			SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = true;
			transform.localScale = initscale*animationCurveDestroy.Evaluate(_pastedDestroyTime);
			_pastedDestroyTime += Time.deltaTime;
			float totalAnimationTime = animationCurveDestroy.keys[animationCurveDestroy.length-1].time;
			if(_pastedDestroyTime > totalAnimationTime) {
				_pastedDestroyTime = 0;
				SingletonMonoBehaviour<BridgeController>.Instance.isTutorialAnimationRunning = false;
				Destroy(gameObject);
			}
		}
	
	}
	
	public void AnimatedDestroy(){
		startAnimatedDestroy = true;
		startAnimatedInit = false;
		_pastedInitTime = 0;
		_pastedDestroyTime = 0;
	}
	
}
