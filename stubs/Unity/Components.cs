// Stand-in for Unity's rendering, sound and particle parts (UnityEngine.Camera, Renderer, SkinnedMeshRenderer, Mesh,
// Material, Shader, Texture2D, RenderTexture, Graphics, TextAsset, AudioSource, AudioClip, ParticleSystem, Gizmos).
// Nothing is drawn or heard: they keep their values, and time-bound ones (sound, particles) end after their length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;
        public int cullingMask = -1;
        public RenderTexture targetTexture;

        // The first enabled camera tagged "MainCamera".
        public static Camera main => Engine.behaviours.OfType<Camera>().FirstOrDefault(c => c.live && c.CompareTag("MainCamera"));
        public float aspect => targetTexture != null ? (float)targetTexture.width / targetTexture.height : (float)Screen.width / Screen.height;

        float TanHalf => Mathf.Sin(fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(fieldOfView * 0.5f * Mathf.Deg2Rad);
        float PixelWidth => targetTexture != null ? targetTexture.width : Screen.width;
        float PixelHeight => targetTexture != null ? targetTexture.height : Screen.height;

        // A perspective ray from the camera through a pixel (origin bottom left).
        public Ray ScreenPointToRay(Vector3 pos)
        {
            var local = new Vector3((pos.x / PixelWidth * 2f - 1f) * TanHalf * aspect, (pos.y / PixelHeight * 2f - 1f) * TanHalf, 1f);
            Vector3 dir = transform.rotation * local.normalized;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }

        // The pixel a world point shows at; z is its depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.x / (p.z * TanHalf * aspect) + 1f) / 2f * PixelWidth, (p.y / (p.z * TanHalf) + 1f) / 2f * PixelHeight, p.z);
        }

        // No pixels: rendering sends the camera scripts their render messages.
        public void Render()
        {
            foreach (string m in new[] { "OnPreCull", "OnPreRender", "OnPostRender" }) Physics.SendAll(gameObject, m);
        }
        internal override void EngineLateUpdate() => Render();
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        /// <summary>
        /// Unlike Unity, where materials and material give this renderer its own copies, this stub
        /// hands back the shared materials themselves, so changes reach every renderer that holds
        /// them.
        /// </summary>
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
        public Material material { get => sharedMaterials.FirstOrDefault(); set => sharedMaterials = new[] { value }; }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh;
        public Transform rootBone;
        public Transform[] bones = new Transform[0];
        [SerializeField] List<float> weights = new List<float>();
        public void SetBlendShapeWeight(int index, float value) { while (weights.Count <= index) weights.Add(0f); weights[index] = value; }
        public float GetBlendShapeWeight(int index) => index < weights.Count ? weights[index] : 0f;
    }

    public class Mesh : Object
    {
        [SerializeField] List<string> shapes = new List<string>();
        public int blendShapeCount => shapes.Count;
        public string GetBlendShapeName(int index) => shapes[index];
        public int GetBlendShapeIndex(string blendShapeName) => shapes.IndexOf(blendShapeName);
        // Only the shape's name is kept.
        public void AddBlendShapeFrame(string shapeName, float frameWeight, Vector3[] deltaVertices, Vector3[] deltaNormals, Vector3[] deltaTangents)
        {
            if (!shapes.Contains(shapeName)) shapes.Add(shapeName);
        }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new Shader in this stub, unlike Unity, which returns null for a shader
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { name = source.name; shader = source.shader; values = new Dictionary<string, object>(source.values); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => values[name] = value;
        public Color GetColor(string name) => values.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public void SetVector(string name, Vector4 value) => values[name] = value;
        public Vector4 GetVector(string name) => values.TryGetValue(name, out object v) && v is Vector4 c ? c : default(Vector4);
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) && v is float f ? f : 0f;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
        // No pixels in the stand-in: nothing is held to free.
        public void Release() { }
    }

    public static class Graphics
    {
        // No pixels in the stand-in: a copy between textures has nothing to move.
        public static void Blit(Texture source, RenderTexture dest) { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1f, pitch = 1f, spatialBlend, dopplerLevel = 1f, minDistance = 1f, maxDistance = 500f;
        float startedAt = float.NaN;
        /// <summary>
        /// Pitch is ignored here; in Unity a pitch above 1 plays faster, so a clip that does not
        /// loop ends sooner than its length.
        /// </summary>
        public bool isPlaying => !float.IsNaN(startedAt) && clip != null && (loop || Time.time - startedAt < clip.length);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NaN;
        internal override void Switched() { if (live && playOnAwake && clip != null) Play(); else if (!live) Stop(); }
    }

    public class ParticleSystem : Component
    {
        public bool looping = true;
        public float duration = 5f;
        float startedAt = float.NaN;
        public bool isPlaying => !float.IsNaN(startedAt) && (looping || Time.time - startedAt < duration);
        public MainModule main => new MainModule(this);
        public void Play() => startedAt = Time.time;
        public void Stop() => startedAt = float.NaN;

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get => system.looping; set => system.looping = value; }
            public float duration { get => system.duration; set => system.duration = value; }
        }
    }

    public static class Gizmos
    {
        // Gizmos are only drawn in the editor's scene view, which the stand-in does not have.
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
