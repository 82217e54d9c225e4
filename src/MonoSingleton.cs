/*
 * Gives each subclass T one shared instance, which Instance finds in the scene or creates on a new
 * GameObject and then caches until the application quits.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;
                if (instance == null)
                {
                    instance = new GameObject("Mono Single of " + typeof(T), typeof(T)).GetComponent<T>();
                }
            }
            return instance;
        }
    }

    /// <summary>
    /// Only an object that wakes while the slot is empty claims it; a later duplicate stays alive
    /// but is never returned.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
            instance = this as T;
    }

    private void OnApplicationQuit()
    {
        instance = null;
    }

}
