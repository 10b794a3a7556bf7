using UnityEngine;

public static class ReferenceChecker
{
    /// <summary>
    /// Logs an error when a reference that the owner needs (set in the inspector) is missing.
    /// </summary>
    public static void Check<T>(GameObject owner, T reference)
    {
        object value = reference;
        if(ReferenceEquals(value, null) || (value is Object && (Object)value == null))
        {
            Debug.LogError(owner.name + ": reference of type " + typeof(T).Name + " is not set", owner);
        }
    }
}
