// Stand-in for Unity's engine, not Unity's code: input driven by the host, sprites, sound, animators,
// particles and the ambient light, with only the members that the game's scripts call.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { Q, Y }

    /// <summary>The host presses a button or key for one frame, holds or releases it, and sets an axis.</summary>
    public static class Input
    {
        static HashSet<string> down = new HashSet<string>(), pressed = new HashSet<string>();
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetButtonDown(string name) => down.Contains(name);
        public static bool GetButton(string name) => held.Contains(name) || down.Contains(name);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static float GetAxisRaw(string name) => GetAxis(name);

        /// <summary>Host call: the button or key is down in the next frame.</summary>
        public static void Press(string name) => pressed.Add(name);
        public static void Hold(string name) => held.Add(name);
        public static void Release(string name) => held.Remove(name);
        public static void SetAxis(string name, float value) => axes[name] = value;

        /// <summary>Host call: releases everything.</summary>
        public static void Reset()
        {
            pressed.Clear(); down.Clear(); held.Clear(); axes.Clear();
        }

        internal static void BeginFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        internal static void EndFrame() => down.Clear();
    }

    public class Sprite : Object
    {
        /// <summary>Host call: a named blank.</summary>
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        /// <summary>Host call: a named blank.</summary>
        public AudioClip(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public string sortingLayerName = "Default";
    }

    public class AudioSource : Behaviour
    {
        public AudioClip lastClip;
        Dictionary<AudioClip, int> plays = new Dictionary<AudioClip, int>();

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            lastClip = clip;
            plays[clip] = Played(clip) + 1;
        }

        /// <summary>Host call: how often a clip was played.</summary>
        public int Played(AudioClip clip) => clip != null && plays.TryGetValue(clip, out int n) ? n : 0;
    }

    /// <summary>
    /// Keeps bool and float parameters and the state last played. A bool parameter may carry animation
    /// events, as a clip does: when it turns true a named method is called on the object's scripts, and a
    /// switched component is enabled while it is true.
    /// </summary>
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, List<object>> events = new Dictionary<string, List<object>>();
        public string state = "";

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (!events.TryGetValue(name, out List<object> list)) return;
            foreach (object e in list)
                if (e is string method && value && !was) Host.SendAll(gameObject, method);
                else if (e is Behaviour b) b.enabled = value;
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void Play(string stateName) => state = stateName;

        /// <summary>Host call: calls a method on the object's scripts when the parameter turns true.</summary>
        public void AddEvent(string parameter, string method) => Event(parameter).Add(method);

        /// <summary>Host call: keeps a component enabled while the parameter is true.</summary>
        public void AddEvent(string parameter, Behaviour switched) => Event(parameter).Add(switched);

        List<object> Event(string parameter)
        {
            if (!events.ContainsKey(parameter)) events[parameter] = new List<object>();
            return events[parameter];
        }

        internal string Describe()
        {
            string on = string.Join(",", bools.Where(b => b.Value).Select(b => b.Key));
            string dir = string.Format(CultureInfo.InvariantCulture, "{0:F1},{1:F1}", GetFloat("moveX"), GetFloat("moveY"));
            return $"anim {state}[{on}] facing {dir}";
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public float rate;

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public EmissionModule emission => new EmissionModule(this);

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get => system.rate; set => system.rate = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve { constant = constant };
        }
    }

    public static class RenderSettings
    {
        public static Color ambientLight = Color.white;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;
        public float value { get => current; set => current = Mathf.Clamp(value, 0, maxValue); }
    }

    public class Button : Behaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<System.Action> calls = new List<System.Action>();
            public void AddListener(System.Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(c => c());
        }
    }
}
