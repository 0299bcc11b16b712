// Stand-in for the Unity engine: cameras, renderers, materials, textures, GL lines and particle
// emitters. Nothing is drawn; GL lines are recorded in the draw list.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return Host.SceneComponents<Camera>().FirstOrDefault(c => c.enabled); } }
        public static Camera mainCamera { get { return main; } }

        public Color backgroundColor { get; set; }
        public float depth { get; set; }

        /// <summary>A plain projection: one world unit a hundred pixels, at the given distance ahead.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + transform.right * ((position.x - Screen.width / 2f) / 100f)
                + transform.up * ((position.y - Screen.height / 2f) / 100f) + transform.forward * position.z;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; } = new Material("Default-Diffuse");
    }

    public class MeshRenderer : Renderer
    {
    }

    public sealed class LineRenderer : Renderer
    {
        internal Vector3[] positions = new Vector3[0];
        internal float startWidth, endWidth;

        public void SetVertexCount(int count) { System.Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }
    }

    public class Material : Object
    {
        /// <summary>For the host.</summary>
        public Material(string name) { this.name = name; }

        public Color color { get; set; } = Color.white;

        public bool SetPass(int pass) { return true; }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public sealed class Texture2D : Texture
    {
        /// <summary>The size of a blank placeholder texture.</summary>
        internal const int BlankSize = 64;

        /// <summary>For the host: a blank texture of that size.</summary>
        public Texture2D(string name, int width, int height)
        {
            this.name = name;
            this.width = width;
            this.height = height;
        }
    }

    public sealed class GL
    {
        public const int LINES = 1;

        static readonly List<Vector3> vertices = new List<Vector3>();

        public static void Begin(int mode) { vertices.Clear(); }
        public static void Vertex(Vector3 v) { vertices.Add(v); }

        public static void End()
        {
            GUI.RecordLine("GL LINES " + string.Join(" ", vertices.Select(v => v.ToString())));
            vertices.Clear();
        }
    }

    public sealed class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public Vector3 localVelocity { get; set; }
        public float maxEmission { get; set; }
    }
}
