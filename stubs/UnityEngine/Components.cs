// Stand-in for the Unity engine's audio, UI, events and scene management: AudioSource,
// AudioMixer, Image, Text, Toggle, Button, UnityEvent and SceneManager.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AudioSource : MonoBehaviour
    {
        /// <summary>Logs the name of the sound.</summary>
        public void Play() => Debug.Log("sound: " + gameObject.name);
    }

    public class Rigidbody2D : MonoBehaviour
    {
        public bool simulated;
        public Vector2 velocity;

        /// <summary>Adds to the velocity; nothing simulates it.</summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>Logs the value, as the sounds are logged.</summary>
        public bool SetFloat(string name, float value)
        {
            Debug.Log("mixer " + this.name + ": " + name + " " + value);
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    /// <summary>Listeners on components are re-pointed at the copies when their tree is copied.</summary>
    [Serializable]
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();

        public void AddListener(Action call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (Action a in listeners.ToList())
                a();
        }

        internal UnityEvent Copy(Dictionary<Object, Object> map) => new UnityEvent
        {
            listeners = listeners.Select(a => a.Target is Object o && map.TryGetValue(o, out Object c)
                ? (Action)Delegate.CreateDelegate(typeof(Action), c, a.Method) : a).ToList()
        };
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public Sprite sprite;

        internal override string Describe() =>
            (sprite != null ? " [" + sprite.name + "]" : "") + (color.ToString() != "#FFFFFFFF" ? " " + color : "");
    }

    public class Text : Graphic
    {
        public string text = "";

        public Text() => color = new Color(0, 0, 0);

        internal override string Describe() => " \"" + text + "\" " + color;
    }

    public class Toggle : MonoBehaviour
    {
        public Events.UnityEvent onValueChanged = new Events.UnityEvent();
        public bool on = true;

        /// <summary>A change raises onValueChanged.</summary>
        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                onValueChanged.Invoke();
            }
        }

        internal override string Describe() => on ? " [on]" : " [off]";
    }

    public class Button : MonoBehaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        internal override string Describe() => " (button)";
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    /// <summary>The scene is replaced at the end of the frame by the host's builder for that name.</summary>
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);

        public static void LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.RequestScene(sceneName);
    }
}
