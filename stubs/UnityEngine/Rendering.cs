// Stand-in for the Unity engine (UnityEngine...): written from this game's calls; renders nothing, plays no sound.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    // Unity's numbering; only the values the game uses or starts from.
    public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }
    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
    public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2, DeferredShading = 3 }
    [Flags] public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }

    public class Camera : Behaviour {
        /// <summary>
        /// Fixed at Unity's default. A Unity camera has a settable nearClipPlane, but this stub
        /// always starts rays 0.3 along the view axis.
        /// </summary>
        const float nearClip = 0.3f;

        public float fieldOfView = 60f;
        public DepthTextureMode depthTextureMode = DepthTextureMode.None;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        public bool hdr;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main {
            get {
                foreach (Camera c in Engine.All<Camera>()) {
                    if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // Perspective ray through a screen point (pixels, origin bottom-left), starting on the near plane.
        public Ray ScreenPointToRay(Vector3 position) {
            // Unity maps the point through the camera's own pixel rect and aspect. This stub
            // always uses the whole screen, and with a zero width or height it takes the centre
            // and an aspect of 1.
            float w = Screen.width, h = Screen.height;
            float aspect = h > 0 ? w / h : 1f;
            float tanHalf = (float)Math.Tan(fieldOfView * 0.5f * Math.PI / 180.0);
            float x = (w > 0 ? position.x / w : 0.5f) * 2f - 1f;
            float y = (h > 0 ? position.y / h : 0.5f) * 2f - 1f;
            Vector3 local = new Vector3(x * tanHalf * aspect, y * tanHalf, 1f);
            Quaternion rot = transform.rotation;
            Vector3 origin = transform.position + rot * (local * nearClip);
            Vector3 dir = rot * local;
            return new Ray(origin, dir.normalized);
        }
    }

    public class Light : Behaviour {
        public float range = 10f;
        public LightRenderMode renderMode = LightRenderMode.Auto;
        public LightShadows shadows = LightShadows.None;
    }

    public class Shader : Object {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        static bool hooked;

        // The stand-in has every shader: Find gives the one shader of that name.
        public static Shader Find(string name) {
            if (!hooked) { hooked = true; Engine.Resetting += found.Clear; }
            Shader s;
            if (name == null) return null;
            // Unity gives null for a name that no shader has. Here any name gets a shader, and it
            // is kept, so later finds of that name give the same object until the engine resets.
            if (!found.TryGetValue(name, out s) || s == null) {
                s = new Shader();
                s.name = name;
                found[name] = s;
            }
            return s;
        }
    }

    public class Texture : Object {
    }

    public class Material : Object {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Shader shader;

        public Material(Shader shader) {
            this.shader = shader;
        }

        public Material(Material source) {
            name = source.name;
            shader = source.shader;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            textures = new Dictionary<string, Texture>(source.textures);
            offsets = new Dictionary<string, Vector2>(source.offsets);
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
        public Color GetColor(string propertyName) {
            Color c;
            return colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
        public float GetFloat(string propertyName) {
            float f;
            return floats.TryGetValue(propertyName, out f) ? f : 0f;
        }

        public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
        public Texture GetTexture(string propertyName) {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }

        public Vector2 mainTextureOffset {
            get { Vector2 v; return offsets.TryGetValue("_MainTex", out v) ? v : new Vector2(0f, 0f); }
            set { offsets["_MainTex"] = value; }
        }

        public Vector2 mainTextureScale {
            get { Vector2 v; return scales.TryGetValue("_MainTex", out v) ? v : new Vector2(1f, 1f); }
            set { scales["_MainTex"] = value; }
        }
    }

    public class Renderer : Component {
        Material instance;

        public bool enabled = true;
        public Material sharedMaterial;
        public int sortingOrder;
        public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

        // This renderer's own material: made on first get as a copy of the shared one.
        public Material material {
            get {
                if (instance == null || !ReferenceEquals(instance, sharedMaterial)) {
                    if (sharedMaterial == null) return null;
                    instance = new Material(sharedMaterial);
                    instance.name = sharedMaterial.name + " (Instance)";
                    sharedMaterial = instance;
                }
                return instance;
            }
            set {
                sharedMaterial = value;
                instance = value;
            }
        }

        protected internal override void OnCloned(Component original) {
            base.OnCloned(original);
            instance = null;
        }
    }

    public class MeshRenderer : Renderer {
    }

    public class SkinnedMeshRenderer : Renderer {
    }

    public class ParticleSystemRenderer : Renderer {
        public float lengthScale = 2f;
    }

    public class LineRenderer : Renderer {
        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) { Array.Resize(ref positions, Math.Max(0, count)); }

        public void SetPosition(int index, Vector3 position) {
            // Like Unity: an index past the count is reported and ignored.
            if (index < 0 || index >= positions.Length) { Console.Error.WriteLine("LineRenderer.SetPosition index out of bounds!"); return; }
            positions[index] = position;
        }

        // Colours and widths only matter for drawing, and nothing is drawn.
        public void SetColors(Color start, Color end) { }
        public void SetWidth(float start, float end) { }
    }

    public class Mesh : Object {
        Vector3[] _vertices = new Vector3[0];
        Vector3[] _normals = new Vector3[0];
        Vector2[] _uv = new Vector2[0];
        Color[] _colors = new Color[0];
        int[] _triangles = new int[0];

        public Bounds bounds;

        public Vector3[] vertices {
            get { return (Vector3[])_vertices.Clone(); }
            set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
        public Vector3[] normals {
            get { return (Vector3[])_normals.Clone(); }
            set { _normals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
        }
        public Vector2[] uv {
            get { return (Vector2[])_uv.Clone(); }
            set { _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
        }
        public Color[] colors {
            get { return (Color[])_colors.Clone(); }
            set { _colors = value == null ? new Color[0] : (Color[])value.Clone(); }
        }
        public int[] triangles {
            get { return (int[])_triangles.Clone(); }
            set { SetTriangles(value, 0); }
        }

        // One submesh: the triangles of submesh 0. Like Unity, bad indices are reported and the triangles are not taken.
        public void SetTriangles(int[] triangles, int submesh) {
            int[] t = triangles == null ? new int[0] : (int[])triangles.Clone();
            string fault = null;
            if (submesh != 0) fault = "the stand-in mesh has one submesh";
            else if (t.Length % 3 != 0) fault = "the number of triangle indices must be a multiple of 3";
            else foreach (int i in t) { if (i < 0 || i >= _vertices.Length) { fault = "triangles refer to out of bounds vertices"; break; } }
            if (fault != null) { Console.Error.WriteLine("Mesh.SetTriangles: " + fault); return; }
            _triangles = t;
            RecalculateBounds();
        }

        public void Clear() {
            _vertices = new Vector3[0];
            _normals = new Vector3[0];
            _uv = new Vector2[0];
            _colors = new Color[0];
            _triangles = new int[0];
            bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        public void RecalculateBounds() {
            if (_vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
            Vector3 min = _vertices[0], max = _vertices[0];
            foreach (Vector3 v in _vertices) {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class MeshFilter : Component {
        public Mesh sharedMesh;
    }

    namespace Rendering {
        public enum ShadowCastingMode { Off = 0, On = 1 }
    }
}
