// Stand-in for Unity's runtime statics (Debug, Random, Time, Input, Screen, Application, GUI) and
// the audio, renderer and light components. Values the player would supply are host settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }

        /// <summary>The maximum is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        }

        /// <summary>
        /// This draws from [0, 1), so 1 never comes up, unlike Unity, whose value can be 1.
        /// </summary>
        public static float value
        {
            get { return (float)generator.NextDouble(); }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        internal static bool pendingMouseUp;
        internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static bool mouseUp;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        internal static void BeginFrame()
        {
            mouseUp = pendingMouseUp;
            pendingMouseUp = false;
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        internal static void Clear()
        {
            mouseUp = false;
            keys.Clear();
            pendingMouseUp = false;
            pendingKeys.Clear();
        }

        /// <summary>
        /// Only the left button is tracked; any other button gives false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && mouseUp;
        }

        /// <summary>
        /// Pressed keys stay in the set until Clear, so this stays true in later frames, unlike
        /// Unity, where it is true only in the frame of the press.
        /// </summary>
        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1080;
        public static int height { get; set; } = 1920;
        public static bool fullScreen { get; set; }
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle button = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();

        public static void Label(Rect position, string text)
        {
            EngineHost.Drawn.Add(text);
        }

        /// <summary>Drawn for the host to print; nothing clicks an immediate-mode button here.</summary>
        public static bool Button(Rect position, string text)
        {
            EngineHost.Drawn.Add("[" + text + "]");
            return false;
        }
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }
}
