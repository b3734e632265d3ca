// Stand-in for the engine: rendering where no picture is drawn (renderers, materials, meshes, lights, cameras, frustum tests, gizmos, sprites, text meshes).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        internal Object owner; // the renderer this copy was made for, if any
        private int queue = -1;
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        private readonly Dictionary<string, float> numbers = new Dictionary<string, float>();
        private readonly Dictionary<string, string> tags = new Dictionary<string, string>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            queue = source.queue;
            textures = new Dictionary<string, Texture>(source.textures);
            numbers = new Dictionary<string, float>(source.numbers);
            tags = new Dictionary<string, string>(source.tags);
            keywords = new HashSet<string>(source.keywords);
        }

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        /// <summary>-1 means the shader's own queue (geometry, 2000).</summary>
        public int renderQueue { get => queue == -1 ? 2000 : queue; set => queue = value; }

        public void SetTexture(string name, Texture value) => textures[name] = value;
        public Texture GetTexture(string name) => textures.TryGetValue(name, out Texture t) ? t : null;
        public void SetInt(string name, int value) => numbers[name] = value;
        public int GetInt(string name) => numbers.TryGetValue(name, out float v) ? (int)v : 0;
        public void SetOverrideTag(string tag, string value) => tags[tag] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    public class Mesh : Object
    {
        internal Object owner; // the mesh filter this copy was made for, if any
        private Vector3[] verts = new Vector3[0], norms = new Vector3[0];
        private List<int[]> subMeshes = new List<int[]> { new int[0] };

        public Mesh() { }

        internal Mesh(Mesh source)
        {
            name = source.name + " Instance";
            verts = (Vector3[])source.verts.Clone();
            norms = (Vector3[])source.norms.Clone();
            subMeshes = source.subMeshes.Select(t => (int[])t.Clone()).ToList();
        }

        // Arrays go in and out as copies, as in the engine.
        public Vector3[] normals { get => (Vector3[])norms.Clone(); set => norms = (Vector3[])value.Clone(); }
        public int[] triangles { get => subMeshes.SelectMany(t => t).ToArray(); set => subMeshes = new List<int[]> { (int[])value.Clone() }; }

        public int subMeshCount
        {
            get => subMeshes.Count;
        }

        public int[] GetTriangles(int submesh) => (int[])subMeshes[submesh].Clone();
        public void SetTriangles(int[] triangles, int submesh) => subMeshes[submesh] = (int[])triangles.Clone();
    }

    public class MeshFilter : Component
    {
        private Mesh shared;

        public Mesh sharedMesh { get => shared; set => shared = value; }

        /// <summary>This filter's own copy of the mesh, made on first use (an empty mesh when there is none).</summary>
        public Mesh mesh
        {
            get
            {
                if (shared == null) shared = new Mesh { owner = this };
                else if (!ReferenceEquals(shared.owner, this)) shared = new Mesh(shared) { owner = this };
                return shared;
            }
        }
    }

    public class Renderer : Component
    {
        private Material shared;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get => shared; set => shared = value; }

        /// <summary>This renderer's own copy of its material, made on first use.</summary>
        public Material material
        {
            get
            {
                if (shared != null && !ReferenceEquals(shared.owner, this))
                    shared = new Material(shared) { owner = this, name = shared.name + " (Instance)" };
                return shared;
            }
            set => shared = value;
        }

        /// <summary>
        /// Unlike Unity, which bounds the rendered mesh in world space, this stub gives a box
        /// centred on the transform's position whose size is the absolute lossy scale, whatever the
        /// mesh.
        /// </summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = "";
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unlike Unity, where field of view, aspect and the clip planes can be set and aspect
        /// follows the screen, this stub fixes all four as read-only values.
        /// </summary>
        public float fieldOfView { get; } = 60f;
        public float aspect { get; } = 16f / 9f;
        public float nearClipPlane { get; } = 0.3f;
        public float farClipPlane { get; } = 1000f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
            => GameObject.SceneObjects.Where(go => go.activeInHierarchy && go.CompareTag("MainCamera"))
                .SelectMany(go => go.components).OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled);
    }

    public static class GeometryUtility
    {
        /// <summary>Left, right, bottom, top, near and far planes of the camera's view, normals pointing inside.</summary>
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Transform t = camera.transform;
            Vector3 p = t.position, f = t.forward, u = t.up, r = t.right;
            float tv = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), th = tv * camera.aspect;
            return new[]
            {
                new Plane(Vector3.Cross(u, f - r * th), p),
                new Plane(Vector3.Cross(f + r * th, u), p),
                new Plane(Vector3.Cross(f - u * tv, r), p),
                new Plane(Vector3.Cross(r, f + u * tv), p),
                new Plane(f, p + f * camera.nearClipPlane),
                new Plane(-f, p + f * camera.farClipPlane),
            };
        }

        /// <summary>False when the box lies wholly behind one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            Vector3 e = bounds.extents;
            foreach (Plane plane in planes)
            {
                Vector3 n = plane.normal;
                float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
                if (plane.GetDistanceToPoint(bounds.center) + reach < 0f) return false;
            }
            return true;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        /// <summary>
        /// This stub draws nothing; Unity draws a wire sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Rendering
{
    public enum BlendMode
    {
        Zero = 0, One = 1, OneMinusSrcAlpha = 10,
    }
}
