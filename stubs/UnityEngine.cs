// A stand-in for the Unity engine, with only the members this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine;

public class GameObject
{
    public string name;

    public GameObject(string name) { this.name = name; }

    public T AddComponent<T>() where T : MonoBehaviour
    {
        T component = Activator.CreateInstance<T>();
        component.gameObject = this;
        MonoBehaviour.components.Add(component);
        return component;
    }
}

public class Coroutine { }

public class MonoBehaviour
{
    internal static readonly List<MonoBehaviour> components = new List<MonoBehaviour>();
    private readonly List<IEnumerator> routines = new List<IEnumerator>();
    private bool started;

    public GameObject gameObject { get; internal set; }

    /// <summary>
    /// Does nothing in this stub, unlike Unity, which keeps the target alive across scene loads.
    /// </summary>
    public static void DontDestroyOnLoad(GameObject target) { }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        routine.MoveNext();
        routines.Add(routine);
        return new Coroutine();
    }

    public static void PlayFrame()
    {
        foreach (MonoBehaviour component in components.ToArray())
        {
            if (!component.started)
            {
                component.started = true;
                component.Call("Start");
            }
            component.Call("Update");
            foreach (IEnumerator routine in component.routines.ToArray())
            {
                if (!(routine.Current is WaitUntil wait && !wait.predicate()) && !routine.MoveNext())
                {
                    component.routines.Remove(routine);
                }
            }
        }
        Input.pressed = null;
    }

    private void Call(string method)
    {
        // Only non-public Start and Update are found here, unlike Unity, which calls them whatever
        // their access.
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
    }
}

public class WaitUntil
{
    internal readonly Func<bool> predicate;

    public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
}

public class WWW : IDisposable
{
    public readonly string text;
    public readonly string error;
    public bool isDone => true;

    /// <summary>
    /// Reads a local file path at once, unlike Unity's WWW, which fetches a URL over time, so
    /// isDone is fixed at true.
    /// </summary>
    public WWW(string path)
    {
        try
        {
            text = File.ReadAllText(path);
        }
        catch (Exception exception)
        {
            error = exception.Message;
        }
    }

    public void Dispose() { }
}

public static class JsonUtility
{
    private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

    public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }

    public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
}

public static class Application
{
    public static string streamingAssetsPath = Path.GetFullPath("Assets/StreamingAssets");
    public static string persistentDataPath = Directory.GetCurrentDirectory();
}

public enum KeyCode
{
    W = 119
}

public static class Input
{
    internal static KeyCode? pressed;

    public static void PressKey(KeyCode key) { pressed = key; }

    public static bool GetKeyDown(KeyCode key) { return pressed == key; }
}

public static class Debug
{
    public static void Log(object message) { Console.WriteLine(message); }
}
