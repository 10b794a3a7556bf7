// Stand-in for ClockStone Audio Toolkit's object pool (ObjectPoolController, PoolableReference<T>): nothing is kept for reuse here;
// Destroy takes the object out of the game at once, as the pool does, and destroys it; a reference holds its object until that is gone.
using UnityEngine;

public static class ObjectPoolController
{
	public static void Destroy(GameObject obj)
	{
		obj.SetActive(false);
		Object.Destroy(obj);
	}
}

public class PoolableReference<T> where T : Component
{
	private readonly T _reference;

	public PoolableReference(T componentOfPoolableObject)
	{
		_reference = componentOfPoolableObject;
	}

	// null once the object was destroyed
	public T Get()
	{
		Component c = _reference;
		return c != null ? _reference : null;
	}
}
