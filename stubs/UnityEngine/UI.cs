// Stand-in for Unity (not Unity): UI controls, events and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T arg) => listeners.ForEach(call => call(arg));
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class InputField : Component
    {
        public string text = string.Empty;
        public readonly UnityEvent<string> onEndEdit = new UnityEvent<string>();
    }

    public class Text : Component
    {
    }

    public class Button : Component
    {
        public readonly UnityEvent onClick = new UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene registered under this name replaces the current one at the frame's end.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
