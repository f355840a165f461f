// Part of the Unity engine stand-in: rendering, plain. Nothing is drawn; values are remembered.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        // Any name gives the same Shader object each time (no shader is compiled).
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> m_scales = new Dictionary<string, Vector2>();

        public Shader shader { get; set; }

        public Vector2 mainTextureOffset
        {
            set { SetTextureOffset("_MainTex", value); }
        }

        public void SetTextureOffset(string name, Vector2 value) { }

        public void SetTextureScale(string name, Vector2 value) { m_scales[name] = value; }

        public Vector2 GetTextureScale(string name)
        {
            Vector2 value;
            return m_scales.TryGetValue(name, out value) ? value : new Vector2(1f, 1f);
        }

        public void SetFloat(string name, float value) { }

        public void SetColor(string name, Color value) { }
    }

    public class Sprite : Object
    {
    }

    public class Renderer : Component
    {
        Material m_material;

        public int sortingOrder { get; set; }

        // Nothing is drawn, so a renderer on an active object counts as seen by a camera.
        public bool isVisible { get { return gameObject.activeInHierarchy; } }

        // One material per renderer; a renderer without one gets a blank material (missing art).
        public Material material
        {
            get
            {
                if (m_material == null)
                {
                    m_material = new Material();
                }
                return m_material;
            }
            set { m_material = value; }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { m_material = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting { get; set; }

        public int sortingOrder { get; set; }
    }

    public class Camera : Behaviour
    {
        // 100 screen pixels per world unit, the camera's position at the screen's centre.
        const float PixelsPerUnit = 100f;

        static readonly List<Camera> s_cameras = new List<Camera>();

        public Camera()
        {
            s_cameras.Add(this);
        }

        public float fieldOfView { get; set; } = 60f;

        // The layers the camera draws, as a mask (all of them by default).
        public int cullingMask { get; set; } = -1;

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                s_cameras.RemoveAll(c => c == null);
                foreach (Camera camera in s_cameras)
                {
                    if (camera.enabled && camera.gameObject.activeInHierarchy && camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        // A plain linear mapping (no projection): x and y scaled about the screen's centre, z kept as
        // the distance from the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x * PixelsPerUnit + Screen.width / 2f, d.y * PixelsPerUnit + Screen.height / 2f, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 d = new Vector3((position.x - Screen.width / 2f) / PixelsPerUnit, (position.y - Screen.height / 2f) / PixelsPerUnit, position.z);
            return transform.position + d;
        }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; }

        public static float fogStartDistance { get; set; }

        public static float fogEndDistance { get; set; }
    }

    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;

        // The playback time the particles were simulated to (no particle is simulated).
        public float time { get; set; }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            time = restart ? t : time + t;
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
