using UnityEngine;

public static class GameObjectHelper
{
    /// <summary>
    /// The name that an instance of the prefab made by Instantiate carries.
    /// </summary>
    public static string GetInstanceName(GameObject prefab)
    {
        return prefab.name;
    }

    public static GameObject Instantiate(GameObject prefab)
    {
        GameObject instance = (GameObject)Object.Instantiate(prefab);
        instance.name = GetInstanceName(prefab);
        return instance;
    }
}

public static class ObsoleteGameObjectHelper
{
    /// <summary>
    /// The first component of type T on the parent of the object, or on the parent's parent, and so on.
    /// </summary>
    public static T FindFirstInAncestors<T>(GameObject gameObject) where T : Component
    {
        for(Transform current = gameObject.transform.parent; current != null; current = current.parent)
        {
            T result = current.GetComponent<T>();
            if(result != null)
            {
                return result;
            }
        }
        return null;
    }
}
