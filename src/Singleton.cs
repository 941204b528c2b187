/*
 * Instance holds the last T to run Awake; a duplicate logs an error yet still takes over.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("More than one " + name + " in the scene");
        }
        Instance = this as T;
    }

}
