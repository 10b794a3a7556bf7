// Stand-in for 2D Toolkit's sprite animation (tk2dAnimatedSprite, tk2dSpriteAnimation, tk2dSpriteAnimationClip): Play(name) steps the clip's frames at its fps on game time; a clip that plays once calls animationCompleteDelegate at its end, an unknown clip at once.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once, Single }

	public string name;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30.0f;
	public WrapMode wrapMode = WrapMode.Once;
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
		Play(anim != null ? anim.GetClipIdByName(name) : -1);
	}

	public void Play(int id)
	{
		clipId = id;
		_clipTime = 0.0f;
		tk2dSpriteAnimationClip clip = _Clip;
		if (clip == null || clip.frames.Length == 0)
		{
			_playing = false;
			_Complete();
			return;
		}
		_playing = true;
		spriteId = clip.frames[0].spriteId;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single)
			_playing = false;
	}

	void Update()
	{
		tk2dSpriteAnimationClip clip = _Clip;
		if (!_playing || clip == null)
			return;
		_clipTime += Time.deltaTime;
		int frame = (int)(_clipTime * clip.fps);
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Loop)
		{
			spriteId = clip.frames[frame % clip.frames.Length].spriteId;
		}
		else if (frame >= clip.frames.Length)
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
