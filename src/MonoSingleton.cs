/*
 * Lazily creates one named GameObject carrying T, then returns that component thereafter.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance => instance ??= new GameObject(typeof(T).Name).AddComponent<T>();
}
