using UnityEngine;

/// <summary>
/// Base class of behaviours of which one object serves the whole game through <see cref="Instance"/>.
/// A subclass answers for the type it names here (BridgeConstructorApplication is the
/// SingletonMonoBehaviour&lt;TordeRelApplication&gt;). Instance finds the object in the scene
/// when asked before the object's own Awake ran. T may also be a behaviour of a plug-in that is
/// no subclass (SingletonMonoBehaviour&lt;AudioController&gt;.Instance).
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour, ISingletonMonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// The object that serves as T; logs an error and answers null when there is none.
	/// </summary>
	public static T Instance
	{
		get
		{
			if(!DoesInstanceExist())
			{
				Debug.LogError("SingletonMonoBehaviour: no instance of " + typeof(T).Name + " found");
			}
			return _instance;
		}
	}

	/// <summary>
	/// Whether an object serving as T is there. Never creates one, never logs.
	/// </summary>
	public static bool DoesInstanceExist()
	{
		if(_instance == null)
		{
			_instance = _FindInstance();
		}
		return _instance != null;
	}

	/// <summary>
	/// A behaviour that answers false here is not taken as the singleton object.
	/// </summary>
	public virtual bool isSingletonObject
	{
		get { return true; }
	}

	private static T _FindInstance()
	{
		foreach(Object found in FindObjectsOfType(typeof(T)))
		{
			ISingletonMonoBehaviour singleton = found as ISingletonMonoBehaviour;
			if(singleton == null || singleton.isSingletonObject)
			{
				return (T)found;
			}
		}
		return null;
	}

	protected virtual void Awake()
	{
		if(!isSingletonObject)
			return;

		if(_instance == null)
		{
			_instance = (T)(object)this;
		}
		else if(!ReferenceEquals(_instance, this))
		{
			Debug.LogWarning(name + ": a second " + typeof(T).Name + " is ignored; " + _instance.name + " serves as the instance");
		}
	}

	protected virtual void OnDestroy()
	{
		if(ReferenceEquals(_instance, this))
		{
			_instance = null;
		}
	}
}
