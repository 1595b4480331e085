/*
 * Helpers for the game tests, which share the stub engine's static scene. They open views through
 * UIManager, find children by path, run frames at sixty a second, press buttons and record
 * notifications. Parallel runs are off because the scene and the singletons are shared.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene and new game singletons.
public abstract class GameTest
{
    protected GameTest()
    {
        foreach (GameObject root in Roots())
            Object.DestroyImmediate(root);
        // Setting the private instance field to null makes the next Get build a fresh object; no
        // other singleton is reset here.
        foreach (var type in new[] { typeof(Singleton<UIManager>), typeof(Singleton<DataManager>), typeof(Singleton<UINotify>) })
            type.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    protected static DataManager Data => Singleton<DataManager>.Get();
    protected static GameObject[] Roots() => SceneManager.GetActiveScene().GetRootGameObjects();
    protected static T Open<T>(UI_Type_Enum type) where T : BaseView => Singleton<UIManager>.Get().CreateView<T>(type);
    protected static bool IsOpen(string view) => Roots().Any(root => root.name == view && root.activeSelf);
    protected static T Get<T>(Component view, string path) => view.transform.Find(path).GetComponent<T>();
    protected static bool Shows(Component view, string path) => view.transform.Find(path).gameObject.activeSelf;

    protected static void Wait(float seconds)
    {
        // Sixty frames a second matches the fixed deltaTime of 1/60, so Wait(4.1f) runs 246
        // frames.
        for (int frame = 0; frame < seconds * 60; frame++)
            PlayerLoop.RunFrame();
    }

    // Only an interactable button, as a player can.
    protected static void Click(Component view, string path)
    {
        if (Get<Button>(view, path).interactable)
            Get<Button>(view, path).onClick.Invoke();
    }

    protected static List<object[]> Sent(UIEvent uiEvent)
    {
        var sent = new List<object[]>();
        // Listening from this call on catches every later send, and the returned list fills as
        // events arrive.
        Singleton<UINotify>.Get().AddListener(uiEvent, sent.Add);
        return sent;
    }
}
