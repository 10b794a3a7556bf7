using UnityEngine;

/// <summary>
/// Tells the tooltip TTooltip when the pointer enters and leaves this widget, with the tip it shows.
/// </summary>
[RequireComponent (typeof(PointableWidget))]
public class TooltipWidget<TTip, TTooltip> : MonoBehaviour where TTooltip : Tooltip<TTip>
{
	public TTip tip;

	private PointableWidget _pointableWidget;
	private bool _isOver = false;

	void Awake()
	{
		_pointableWidget = GetComponent<PointableWidget>();
	}

	void Update()
	{
		if(!_pointableWidget.WasAlreadyUpdatedThisFrame())
		{
			_pointableWidget.CheckPointerOverWidget();
		}
		bool isOver = _pointableWidget.enabled && _pointableWidget.isOver;
		if(isOver == _isOver || !SingletonMonoBehaviour<Tooltip<TTip>>.DoesInstanceExist())
			return;
		_isOver = isOver;
		TTooltip tooltip = (TTooltip)SingletonMonoBehaviour<Tooltip<TTip>>.Instance;
		if(isOver)
			tooltip.Enter(tip);
		else
			tooltip.Exit(tip);
	}

	void OnDisable()
	{
		if(_isOver && SingletonMonoBehaviour<Tooltip<TTip>>.DoesInstanceExist())
		{
			SingletonMonoBehaviour<Tooltip<TTip>>.Instance.Exit(tip);
		}
		_isOver = false;
	}
}
