using UnityEngine;

/// <summary>
/// Button showing its state through the sprites of its tk2dSprite, named for up, down,
/// over and disabled. A name left empty keeps the sprite as it is for that state.
/// Call UpdateSpriteIds() after changing the names.
/// </summary>
[AddComponentMenu("TordeRel/GUI/Widgets/SpriteButton")]
[RequireComponent (typeof(tk2dSprite))]
public class SpriteButton : Button
{
	public string up = string.Empty;
	public string down = string.Empty;
	public string over = string.Empty;
	public string disabled = string.Empty;

	private tk2dSprite _sprite = null;
	private int _upId = -1;
	private int _downId = -1;
	private int _overId = -1;
	private int _disabledId = -1;
	private Feedback _feedback = Feedback.Up;
	private bool _hasFeedback = false;

	protected override void Awake()
	{
		base.Awake();
		_sprite = GetComponent<tk2dSprite>();
		_ResolveSpriteIds();
	}

	/// <summary>
	/// Takes the sprite names anew and shows the current state with them.
	/// </summary>
	public void UpdateSpriteIds()
	{
		_ResolveSpriteIds();
		if(_hasFeedback)
		{
			SetVisualFeedback(_feedback);
		}
	}

	protected override void SetVisualFeedback(Feedback feedback)
	{
		_feedback = feedback;
		_hasFeedback = true;
		int spriteId = -1;
		switch(feedback)
		{
		case Feedback.Up:
			spriteId = _upId;
			break;
		case Feedback.Down:
			spriteId = _downId;
			break;
		case Feedback.Over:
			spriteId = _overId;
			break;
		case Feedback.Disabled:
			spriteId = _disabledId;
			break;
		default:
			Debug.LogWarning("Feedback case not covered!");
			break;
		}
		if(_sprite != null && spriteId >= 0 && _sprite.spriteId != spriteId)
		{
			_sprite.spriteId = spriteId;
		}
	}

	private void _ResolveSpriteIds()
	{
		if(_sprite == null)
			return;
		_upId = _GetSpriteId(up);
		_downId = _GetSpriteId(down);
		_overId = _GetSpriteId(over);
		_disabledId = _GetSpriteId(disabled);
	}

	private int _GetSpriteId(string spriteName)
	{
		if(string.IsNullOrEmpty(spriteName))
			return -1;
		return _sprite.GetSpriteIdByName(spriteName);
	}
}
