// Stand-in for the Unity engine: cameras, colliders, renderers, audio and the static services (nothing is drawn or played).
using System;
using System.IO;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Ray ScreenPointToRay(Vector3 pos)
        {
            // Starts the ray at the screen point itself and points it along +z; Unity projects the
            // point through the camera instead.
            return new Ray(pos, Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingOrder { get; set; }
        public Bounds bounds { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public static class Physics
    {
        // Nothing is drawn, so a ray never hits anything.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }
    }

    public class TextAsset : Object
    {
        private readonly string _text;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            _text = text;
        }

        public string text
        {
            get { return _text; }
        }

        public override string ToString()
        {
            return _text;
        }
    }

    public sealed class AudioClip : Object
    {
        private float _length;

        private AudioClip()
        {
        }

        public float length
        {
            get { return _length; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip._length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
            return clip;
        }
    }

    // Plays nothing: a started clip counts as playing until its length has passed (for ever when looping).
    public class AudioSource : Behaviour
    {
        private bool _playing;
        private bool _paused;
        private float _endTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public int priority { get; set; } = 128;

        public bool isPlaying
        {
            get { return _playing && !_paused && (loop || Time.time < _endTime); }
        }

        public void Play()
        {
            PlayDelayed(0f);
        }

        public void PlayDelayed(float delay)
        {
            _playing = true;
            _paused = false;
            _endTime = Time.time + delay + (clip == null ? 0f : clip.length);
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        public void Pause()
        {
            _paused = true;
        }

        public void UnPause()
        {
            _paused = false;
        }
    }

    public class AudioReverbFilter : Behaviour
    {
        public AudioReverbPreset reverbPreset { get; set; } = AudioReverbPreset.User;
        public float dryLevel { get; set; }
        public float room { get; set; } = -1000f;
        public float roomHF { get; set; } = -100f;
        public float roomLF { get; set; }
        public float decayTime { get; set; } = 1.49f;
        public float decayHFRatio { get; set; } = 0.83f;
        public float reflectionsLevel { get; set; } = -2602f;
        public float reflectionsDelay { get; set; }
        public float reverbLevel { get; set; } = 200f;
        public float reverbDelay { get; set; } = 0.011f;
        public float hfReference { get; set; } = 5000f;
        public float lfReference { get; set; } = 250f;
        public float diffusion { get; set; } = 100f;
        public float density { get; set; } = 100f;
    }

    public enum AudioReverbPreset
    {
        Off = 0,
        Generic = 1,
        PaddedCell = 2,
        Room = 3,
        Bathroom = 4,
        Livingroom = 5,
        Stoneroom = 6,
        Auditorium = 7,
        Concerthall = 8,
        Cave = 9,
        Arena = 10,
        Hangar = 11,
        CarpetedHallway = 12,
        Hallway = 13,
        StoneCorridor = 14,
        Alley = 15,
        Forest = 16,
        City = 17,
        Mountains = 18,
        Quarry = 19,
        Plain = 20,
        ParkingLot = 21,
        SewerPipe = 22,
        Underwater = 23,
        Drugged = 24,
        Dizzy = 25,
        Psychotic = 26,
        User = 27
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        UpperRight = 2,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5,
        LowerLeft = 6,
        LowerCenter = 7,
        LowerRight = 8
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }

        public override string ToString()
        {
            // Gives e.g. "1920 x 1080"; Unity's Resolution.ToString also appends the refresh rate.
            return width + " x " + height;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed list of three sizes, where Unity reports the modes the display supports.
        /// </summary>
        private static readonly Resolution[] _resolutions =
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1600, height = 900 },
            new Resolution { width = 1920, height = 1080 }
        };

        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        // Ascending, as Unity reports them.
        public static Resolution[] resolutions
        {
            get { return (Resolution[])_resolutions.Clone(); }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            // Takes effect at once, while Unity applies a resolution change only after the current
            // frame.
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }

        internal static void Reset()
        {
            SetResolution(1280, 720, false);
        }
    }

    public static class Application
    {
        public static bool isPlaying
        {
            // Fixed at true; in Unity it is false outside Play mode in the editor.
            get { return true; }
        }

        public static bool runInBackground { get; set; }

        // The folder named by the PERSISTENT_DATA_PATH environment variable, else one under the user's local
        // application data; created when missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "PersistentData");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            (EngineHost.LogWriter ?? Console.Out).WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            (EngineHost.LogWriter ?? Console.Out).WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    // AddComponent first adds the listed component types when the object lacks them.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;
        public Type m_Type2;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }
}
