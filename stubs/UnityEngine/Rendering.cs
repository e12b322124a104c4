// Stand-in for UnityEngine rendering types (Camera, renderers, Material, textures, Sprite, Mesh, Font, TextAsset, CanvasGroup): plain holders, nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }
        // The first enabled camera tagged MainCamera, as in Unity.
        public static Camera main => all.Find(c => c != null && c.isActiveAndEnabled && c.CompareTag("MainCamera"));
        public Color backgroundColor { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        float aspect => Screen.width * rect.width / (Screen.height * rect.height);
        // Half extents of the view (orthographic, size 5).
        Vector2 Half() { const float h = 5; return new Vector2(h * aspect, h); }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position); Vector2 h = Half();
            return new Vector3(l.x / h.x / 2 + 0.5f, l.y / h.y / 2 + 0.5f, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 h = Half();
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * h.x, (v.y - 0.5f) * 2 * h.y, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) =>
            ViewportToWorldPoint(new Vector3((s.x / Screen.width - rect.x) / rect.width, (s.y / Screen.height - rect.y) / rect.height, s.z));
    }

    public class Renderer : Component
    {
        Material[] mats = { new Material() };
        bool instanced;
        public bool enabled { get; set; } = true;
        /// <summary>
        /// Here visible only means enabled and in an active hierarchy. Unity's isVisible is true
        /// only while some camera actually renders the object.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial { get => mats.Length > 0 ? mats[0] : null; set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; } }
        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
        // Reading material(s) gives this renderer its own copies, as in Unity.
        public Material material { get { Instance(); return sharedMaterial; } set { sharedMaterial = value; instanced = true; } }
        public Material[] materials { get { Instance(); return sharedMaterials; } set { sharedMaterials = value; instanced = true; } }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            for (int i = 0; i < mats.Length; i++) if (mats[i] != null) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" };
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public sealed class SpriteRenderer : Renderer { }
    public sealed class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5;
    }
    public sealed class LineRenderer : Renderer
    {
        readonly Vector3[] pos = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => pos[index] = position;
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetColor(string name, Color value) => colors[name] = value;
        public void SetTexture(string name, Texture value) { } // nothing reads a material's textures here
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D() : this(1, 1) { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void SetPixel(int x, int y, Color color) { } // no pixels are kept: nothing reads them
        public void Apply() { } // no GPU copy to upload to
    }

    public sealed class Sprite : Object
    {
        /// <summary>
        /// All four arguments are ignored and an empty sprite comes back. In Unity, the sprite
        /// keeps the texture, rect and pivot it was made from.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite();
    }

    public sealed class Mesh : Object { }
    public sealed class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }
    public sealed class Font : Object { }
    public class TextAsset : Object
    {
        public string text { get; set; } = "";
    }

    public sealed class CanvasGroup : Behaviour
    {
        float a = 1;
        public float alpha { get => a; set => a = Mathf.Clamp01(value); }
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}
