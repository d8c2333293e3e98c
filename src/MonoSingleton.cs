using UnityEngine;

/// <summary>
/// The live instance of T in the scene, or a new object holding one when there is none.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType<T>();
            }
            if (!_instance)
            {
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return _instance;
        }
    }
}
