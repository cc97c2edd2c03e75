// Stand-in for Unity's audio, legacy Animation and Resources (not Unity's code): nothing is heard or animated,
// each clip that plays is printed; Resources.Load reads the Resources folder beside the program.
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AnimationCurve { }

    public enum AudioSourceCurveType { CustomRolloff }

    public class AudioSource : Behaviour
    {
        float _volume = 1;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public bool isPlaying { get; private set; }

        public float volume { get { return _volume; } set { _volume = Mathf.Clamp01(value); } }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.Print("sound " + clip.name); }

        public void Play()
        {
            isPlaying = true;
            if (clip != null) Host.Print("sound " + clip.name);
        }

        public void Stop() { isPlaying = false; }

        public void SetCustomCurve(AudioSourceCurveType type, AnimationCurve curve) { }
    }

    public class AnimationClip : Object { }

    public class Animation : Behaviour
    {
        public AnimationClip clip;

        public void Play() { Host.Print("animation " + clip.name); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        // Text as a TextAsset, sound as an AudioClip, an image as a Texture2D; null when there is no such file.
        public static Object Load(string path)
        {
            string full = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            string file = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            switch (Path.GetExtension(file))
            {
                case ".xml":
                case ".txt":
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".wav":
                    return new AudioClip { name = name };
                case ".png":
                    return new Texture2D(1, 1) { name = name };
            }
            return null;
        }
    }
}
