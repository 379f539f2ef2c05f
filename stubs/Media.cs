// Stands in for the engine's camera, animation, sound, sprites, textures and UI. Nothing is drawn and
// no sound is heard: sound is a line of output, and the rest is state the host can print.
using System;
using System.Collections.Generic;
using System.Linq;
using StbImageSharp;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c is not null);
    }

    public class Animator : Component
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object
    {
        /// <summary>Seconds, from the WAV file's size and byte rate.</summary>
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        bool playing;
        double endsAt;

        /// <summary>From Play until Stop, or until the clip has played once unless it loops; sound keeps unscaled time.</summary>
        public bool isPlaying => playing && (loop || Engine.UnscaledTime < endsAt);

        public void Play()
        {
            playing = true;
            endsAt = Engine.UnscaledTime + clip.length / pitch;
            Console.WriteLine($"play {clip.name} volume {volume:0.###}");
        }

        public void Stop()
        {
            playing = false;
            Console.WriteLine($"stop {clip.name} volume {volume:0.###}");
        }
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class Texture2D : Object
    {
        byte[] rgba;
        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>Fills the texture from a PNG's bytes.</summary>
        public bool LoadImage(byte[] data)
        {
            ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
            (width, height, rgba) = (image.Width, image.Height, image.Data);
            return true;
        }

        /// <summary>y counts from the bottom row.</summary>
        public Color GetPixel(int x, int y)
        {
            int i = ((height - 1 - y) * width + x) * 4;
            return new Color(rgba[i] / 255f, rgba[i + 1] / 255f, rgba[i + 2] / 255f, rgba[i + 3] / 255f);
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>The selected, active slider steps by a tenth of its range on Up or Down and calls onValueChanged.</summary>
    public class Slider : MonoBehaviour
    {
        static Slider selected;
        public float value, minValue, maxValue = 1;
        public Action<float> onValueChanged;

        public void Select() => selected = this;

        void Update()
        {
            if (selected != this) return;
            float step = (Input.GetKeyDown(KeyCode.UpArrow) ? 1 : 0) - (Input.GetKeyDown(KeyCode.DownArrow) ? 1 : 0);
            if (step == 0) return;
            value = Math.Clamp(value + step * (maxValue - minValue) / 10, minValue, maxValue);
            onValueChanged?.Invoke(value);
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
