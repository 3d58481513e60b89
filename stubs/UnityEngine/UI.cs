// Stand-in for the game engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.Analytics,
// UnityEngine.SceneManagement): UI widgets, events, printed analytics and scene loading.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void Invoke()
        {
            foreach (var call in calls.ToList()) call();
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => calls.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToList()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class RawImage : Behaviour
    {
        public Texture texture;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        [NonSerialized] public UnityEvent onClick = new UnityEvent();

        /// <summary>The Image on the button's own object.</summary>
        public Image image => GetComponent<Image>();
    }

    public class Slider : Behaviour
    {
        float current;

        public float minValue = 0f;
        public float maxValue = 1f;

        public float value
        {
            get => current;
            // Unlike Unity's Slider, setting value raises no onValueChanged event, and changing
            // minValue or maxValue later does not clamp the stored value again.
            set => current = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Toggle : Behaviour
    {
        bool on;

        public bool interactable = true;
        [NonSerialized] public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Analytics
{
    /// <summary>Prints each event as "[analytics] name {key: value}".</summary>
    public static class AnalyticsEvent
    {
        public static void Custom(string customEventName, IDictionary<string, object> eventData = null)
        {
            string data = eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => $"{p.Key}: {p.Value}")) + "}";
            Console.WriteLine("[analytics] " + customEventName + data);
        }

        public static void GameStart() => Custom("game_start");

        public static void LevelStart(int levelIndex) => Custom("level_start", new Dictionary<string, object> { { "level", levelIndex } });

        public static void LevelComplete(int levelIndex) => Custom("level_complete", new Dictionary<string, object> { { "level", levelIndex } });

        public static void LevelFail(int levelIndex) => Custom("level_fail", new Dictionary<string, object> { { "level", levelIndex } });
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>At the end of the frame the loaded scene goes and the named one is built.</summary>
        public static void LoadScene(string sceneName) => Engine.LoadLater(sceneName);
    }
}
