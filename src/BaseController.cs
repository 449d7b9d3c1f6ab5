using System;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Base of the game's scripts: reaches the MainController and holds the small helpers they share.
/// </summary>
public class BaseController : MonoBehaviour
{
    private static MainController _mainController;

    /// <summary>
    /// The live MainController, found again once the kept one is destroyed.
    /// </summary>
    public static MainController MainController
    {
        get
        {
            if (!_mainController)
            {
                _mainController = FindObjectOfType<MainController>();
            }
            return _mainController;
        }
    }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public static void InvokeAction(Action action)
    {
        if (action != null)
        {
            action();
        }
    }

    public static void InvokeAction<T>(Action<T> action, T value)
    {
        if (action != null)
        {
            action(value);
        }
    }

    public static void InvokeAction(UnityEvent unityEvent)
    {
        if (unityEvent != null)
        {
            unityEvent.Invoke();
        }
    }

    public static GameObject InstantiatePrefab(string path)
    {
        return Instantiate(Resources.Load<GameObject>(path));
    }

    public static T InstantiatePrefab<T>(string path) where T : Component
    {
        return InstantiatePrefab(path).GetComponent<T>();
    }

    public static string SerializeObject(object value)
    {
        return JsonConvert.SerializeObject(value);
    }
}
