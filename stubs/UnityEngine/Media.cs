// Stand-in for the engine's sound, animation, sprites, lines and cursor. Nothing is heard or drawn:
// what a player would hear or see and no member holds is printed as one line.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = lengthSamples / (float)frequency };
    }

    /// <summary>A played clip lasts its length in unscaled time.</summary>
    public class AudioSource : Behaviour
    {
        float startedAt = float.NegativeInfinity, pausedAt = -1;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;
        public bool isPlaying => clip && pausedAt < 0 && Time.unscaledTime - startedAt < clip.length;
        /// <summary>Where a playing or paused clip is, in seconds; 0 when stopped or never played.</summary>
        public float time => pausedAt >= 0 ? pausedAt - startedAt : isPlaying ? Time.unscaledTime - startedAt : 0;

        public void Play()
        {
            Console.WriteLine($"{name} plays {(clip ? clip.name : "nothing")}");
            startedAt = Time.unscaledTime;
            pausedAt = -1;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            Console.WriteLine($"{name} pauses {clip.name}");
            pausedAt = Time.unscaledTime;
        }

        public void UnPause()
        {
            if (pausedAt < 0) return;
            Console.WriteLine($"{name} resumes {clip.name}");
            startedAt += Time.unscaledTime - pausedAt;
            pausedAt = -1;
        }
    }

    public class Animator : Behaviour
    {
        public void Play(string stateName) => Console.WriteLine($"{name} animates {stateName}");
        public void Play(string stateName, int layer, float normalizedTime) => Console.WriteLine($"{name} animates {stateName} from {normalizedTime}");
        /// <summary>
        /// Only prints: no parameter value is stored, whereas Unity keeps it and its state machine
        /// reacts to it.
        /// </summary>
        public void SetBool(string name, bool value) => Console.WriteLine($"{this.name} sets {name} to {value}");
        public void SetFloat(string name, float value) => Console.WriteLine($"{this.name} sets {name} to {value}");
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class SpriteRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    public class Texture2D : Object
    {
        /// <summary>
        /// Holds only the size and no pixel data, unlike Unity's Texture2D, which allocates pixels
        /// of that size.
        /// </summary>
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public int width { get; }
        public int height { get; }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) =>
            Console.WriteLine(texture ? $"Cursor shows {texture.name} at hot spot {hotspot}" : "Cursor set back");
    }
}
