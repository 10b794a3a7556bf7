using UnityEngine;

/// <summary>
/// The game's one tooltip. TooltipWidgets tell it when the pointer enters and leaves them;
/// after the pointer stayed for triggerDelay seconds the tip is triggered. A subclass shows
/// the tips of T through OnEnter, OnTrigger, OnExit and OnReset.
/// </summary>
public abstract class Tooltip<T> : SingletonMonoBehaviour<Tooltip<T>>
{
	public float triggerDelay = 0.5f;

	private bool _isEntered = false;
	private bool _isTriggered = false;
	private float _enterTime;
	private T _tip;

	public abstract void OnEnter();

	public abstract void OnTrigger(T tip);

	public abstract void OnExit();

	public abstract void OnReset();

	public void Enter(T tip)
	{
		_tip = tip;
		_isEntered = true;
		_isTriggered = false;
		_enterTime = Time.time;
		OnEnter();
	}

	public void Exit(T tip)
	{
		if(!_isEntered || !Equals(_tip, tip))
			return;
		_isEntered = false;
		_isTriggered = false;
		OnExit();
	}

	/// <summary>
	/// Hides the tooltip at once (a new screen is loaded).
	/// </summary>
	public void Reset()
	{
		_isEntered = false;
		_isTriggered = false;
		OnReset();
	}

	protected virtual void Update()
	{
		if(_isEntered && !_isTriggered && Time.time - _enterTime >= triggerDelay)
		{
			_isTriggered = true;
			OnTrigger(_tip);
		}
	}
}
