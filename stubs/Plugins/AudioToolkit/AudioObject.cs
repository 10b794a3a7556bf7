// Stand-in for ClockStone Audio Toolkit's AudioObject: one playing sound (no audio here); it ends after its length or when stopped, fading out for the time given, and then its object goes.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	private string _audioID;
	private float _endTime;
	private bool _stopped;

	public string audioID
	{
		get { return _audioID; }
	}

	// length < 0: plays until stopped
	internal void _Begin(string id, float length)
	{
		_audioID = id;
		_endTime = length < 0 ? -1.0f : Time.time + length;
	}

	public bool IsPlaying()
	{
		return !_stopped;
	}

	public void Stop()
	{
		Stop(0);
	}

	public void Stop(float fadeOut)
	{
		if (_stopped)
			return;
		if (fadeOut > 0)
		{
			float end = Time.time + fadeOut;
			_endTime = _endTime < 0 ? end : Mathf.Min(_endTime, end);
			return;
		}
		_stopped = true;
		Destroy(gameObject);
	}

	void Update()
	{
		if (_endTime >= 0 && Time.time >= _endTime)
			Stop();
	}
}
