using UnityEngine;

/// <summary>
/// One T, made on first use on a new GameObject named after T.
/// </summary>
public class SingletonMonoBehaviour<T> where T : MonoBehaviour
{
    private static T instance;

    public static T Instance => Get();

    public static T Get()
    {
        if (instance == null)
            instance = new GameObject(typeof(T).Name).AddComponent<T>();
        return instance;
    }
}
