// Stand-in for 2D Toolkit's sprite animation (tk2dAnimatedSprite, tk2dSpriteAnimation, tk2dSpriteAnimationClip): Play(name) steps the clip's frames once at its fps on game time and calls animationCompleteDelegate at its end, for an unknown clip at once.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
}

public class tk2dSpriteAnimationClip
{
	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30.0f;
}

public class tk2dSpriteAnimation
{
	public List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();

	public int GetClipIdByName(string name)
	{
		return clips.FindIndex(c => c.name == name);
	}
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public delegate void AnimationCompleteDelegate(tk2dAnimatedSprite sprite, int clipId);

	public tk2dSpriteAnimation anim;
	public int clipId = -1;
	public AnimationCompleteDelegate animationCompleteDelegate;

	private bool _playing;
	private float _clipTime;

	public void Play(string name)
	{
		clipId = anim != null ? anim.GetClipIdByName(name) : -1;
		_clipTime = 0.0f;
		tk2dSpriteAnimationClip clip = _Clip;
		_playing = clip != null && clip.frames.Length > 0;
		if (!_playing)
		{
			_Complete();
			return;
		}
		spriteId = clip.frames[0].spriteId;
	}

	void Update()
	{
		tk2dSpriteAnimationClip clip = _Clip;
		if (!_playing || clip == null)
			return;
		_clipTime += Time.deltaTime;
		int frame = (int)(_clipTime * clip.fps);
		if (frame >= clip.frames.Length)
		{
			spriteId = clip.frames[clip.frames.Length - 1].spriteId;
			_playing = false;
			_Complete();
		}
		else
		{
			spriteId = clip.frames[frame].spriteId;
		}
	}

	private tk2dSpriteAnimationClip _Clip
	{
		get { return anim != null && clipId >= 0 && clipId < anim.clips.Count ? anim.clips[clipId] : null; }
	}

	private void _Complete()
	{
		if (animationCompleteDelegate != null)
			animationCompleteDelegate(this, clipId);
	}
}
