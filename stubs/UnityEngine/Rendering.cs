// Stand-in for Unity's rendering (not Unity's code): nothing is drawn. Cameras, renderers, materials, shaders,
// sprites, textures, text meshes and the webcam hold their values; an orthographic camera maps world points
// to the viewport and back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;

        public static Camera main
        {
            get { return Host.SceneComponents(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public void ResetAspect() { }

        Vector3 ViewSize { get { return new Vector3(2 * orthographicSize * Screen.width / Screen.height, 2 * orthographicSize, 1); } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position), size = ViewSize;
            return new Vector3(local.x / size.x + 0.5f, local.y / size.y + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 size = ViewSize;
            return transform.position + transform.rotation * new Vector3((position.x - 0.5f) * size.x, (position.y - 0.5f) * size.y, position.z);
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                Quaternion inverse = Quaternion.Inverse(transform.rotation);
                return Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, -1)) * Matrix4x4.TRS(-(inverse * transform.position), inverse, Vector3.one);
            }
        }
    }

    public static class Graphics
    {
        /// <summary>
        /// Does nothing; Unity copies source into dest through the material.
        /// </summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat) { }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Always gives a shader; Unity gives null for a name it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }

        public bool isSupported { get { return true; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader) { this.shader = shader; }

        public void SetFloat(string name, float value) { _properties[name] = value; }
        public float GetFloat(string name) { return _properties.TryGetValue(name, out object value) ? (float)value : 0; }
        public void SetMatrix(string name, Matrix4x4 value) { _properties[name] = value; }
    }

    public class Renderer : Component
    {
        Material[] _materials;

        public bool enabled = true;
        public string sortingLayerName = "Default";

        public Material[] materials
        {
            get { return _materials ?? (_materials = new[] { new Material(null) }); }
        }

        public Material material { get { return materials[0]; } }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture }; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        /// <summary>
        /// Always one device; Unity lists the real ones, possibly none.
        /// </summary>
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "stand-in camera" } }; } }

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Host.Print("webcam " + devices[0].name + " plays");
        }

        public void Stop() { isPlaying = false; }
    }

    public class TextMesh : Component
    {
        public string text = string.Empty;
    }
}
