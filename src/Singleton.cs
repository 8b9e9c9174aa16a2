/*
 * Gives each component type T one shared instance: the getter returns the cached one, or finds one
 * in the scene, or creates a new GameObject named after the type to hold it. Awake overwrites the
 * cache, so the last instance to awaken wins.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Component
{
    protected static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    GameObject singletonObject = new GameObject();
                    _instance = singletonObject.AddComponent<T>();
                    singletonObject.name = _instance.GetType().ToString();
                }
            }
            return _instance;
        }
    }


    public static T getMe()
    {
        return Instance;
    }
    protected virtual void Awake()
    {

        _instance = this as T;
    }

}
