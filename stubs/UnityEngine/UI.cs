// Stand-in for Unity's UI, events and scene management (not Unity's code): scenes are only names here.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Controls only hold values and call their listeners; nothing is drawn.
    /// </summary>
    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new();
    }

    public class Graphic : Behaviour
    {
        Material assigned;
        public Color color = new(1, 1, 1);

        public Material material { get => assigned ??= new(); set => assigned = value; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Slider : Selectable
    {
        float current;
        public UnityEvent<float> onValueChanged = new();

        public float value
        {
            get => current;
            set
            {
                if ((value = Math.Clamp(value, 0, 1)) == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        /// <summary>
        /// Here content is always the first child; Unity's ScrollRect uses whatever content was
        /// assigned to it.
        /// </summary>
        public RectTransform content => (RectTransform)transform.GetChild(0);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public GameObject[] GetRootGameObjects() => PlayerLoop.roots.Select(t => t.gameObject).ToArray();
    }

    public static class SceneManager
    {
        static string active = "";
        public static void LoadScene(string sceneName) => active = sceneName;
        public static Scene GetActiveScene() => new() { name = active };
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> calls = new();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke() => calls.ToList().ForEach(c => c());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> calls = new();
        public void AddListener(Action<T> call) => calls.Add(call);
        public void Invoke(T arg) => calls.ToList().ForEach(c => c(arg));
    }
}
