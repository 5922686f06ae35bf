// Stand-in for the UI and event parts of the Unity engine: only what the game calls.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action _listeners;
        public void AddListener(Action call) => _listeners += call;
        public void Invoke() => _listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new();
    }
}

// The scripts import these two namespaces and use nothing from them; a type makes each one exist.
namespace UnityEngine.SceneManagement
{
    internal class SceneManager
    {
    }
}

namespace UnityEngine.Serialization
{
    internal class FormerlySerializedAsAttribute
    {
    }
}
