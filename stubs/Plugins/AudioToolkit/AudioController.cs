// Stand-in for ClockStone Audio Toolkit's AudioController: no sound here; each play is logged and held by an AudioObject for the clip's length (music until stopped); music on/off and audio off are real state of the scene's controller.
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour
{
	// how long a sound that is not music plays (there are no clips here)
	const float ClipLength = 1.0f;

	public bool musicEnabled = true;

	private static AudioController _instance;
	private bool _audioDisabled;
	private string _musicID;
	private AudioObject _music;
	private readonly List<AudioObject> _playing = new List<AudioObject>();

	public bool DisableAudio
	{
		get { return _audioDisabled; }
		set
		{
			if (value)
			{
				foreach (AudioObject a in _Playing())
					a.Stop();
			}
			_audioDisabled = value;
		}
	}

	void Awake()
	{
		if (_instance == null)
			_instance = this;
	}

	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}

	public static AudioObject Play(string audioID)
	{
		return Play(audioID, null);
	}

	// the sound follows parentObj when one is given
	public static AudioObject Play(string audioID, Transform parentObj)
	{
		AudioController c = _Controller();
		return c != null ? c._Play(audioID, parentObj, false) : null;
	}

	public static AudioObject PlayMusic(string audioID)
	{
		AudioController c = _Controller();
		if (c == null)
			return null;
		if (c._music != null)
			c._music.Stop();
		c._musicID = audioID;
		c._music = c.musicEnabled ? c._Play(audioID, null, true) : null;
		return c._music;
	}

	public static void Stop(string audioID, float fadeOut)
	{
		AudioController c = _Controller();
		if (c == null)
			return;
		foreach (AudioObject a in c._Playing())
		{
			if (a.audioID == audioID)
				a.Stop(fadeOut);
		}
	}

	public static void EnableMusic(bool enabled)
	{
		AudioController c = _Controller();
		if (c == null)
			return;
		c.musicEnabled = enabled;
		if (!enabled && c._music != null)
		{
			c._music.Stop();
			c._music = null;
		}
		else if (enabled && c._music == null && c._musicID != null)
		{
			c._music = c._Play(c._musicID, null, true);
		}
	}

	public static bool IsMusicEnabled()
	{
		AudioController c = _Controller();
		return c != null && c.musicEnabled;
	}

	public static bool IsPlaying(string audioID)
	{
		AudioController c = _Controller();
		return c != null && c._Playing().Exists(a => a.audioID == audioID && a.IsPlaying());
	}

	private static AudioController _Controller()
	{
		if (_instance == null)
			_instance = (AudioController)FindObjectOfType(typeof(AudioController));
		if (_instance == null)
			Debug.LogWarning("AudioController: no AudioController in the scene");
		return _instance;
	}

	private List<AudioObject> _Playing()
	{
		_playing.RemoveAll(a => a == null || !a.IsPlaying());
		return _playing;
	}

	private AudioObject _Play(string audioID, Transform parentObj, bool isMusic)
	{
		if (_audioDisabled)
			return null;
		Debug.Log("AudioController: " + (isMusic ? "music '" : "play '") + audioID + "'");
		GameObject go = new GameObject("AudioObject " + audioID);
		go.transform.parent = parentObj != null ? parentObj : transform;
		go.transform.localPosition = Vector3.zero;
		AudioObject a = go.AddComponent<AudioObject>();
		a._Begin(audioID, isMusic ? -1.0f : ClipLength);
		_playing.Add(a);
		return a;
	}
}
