// Stand-in for Unity's renderers, materials, shaders, textures, sprites, meshes and RenderSettings (no Unity
// on these machines): they hold what they are given and draw nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] slots = new Material[0];
        List<Material> own = new List<Material>();

        public bool enabled { get; set; } = true;
        public Material[] sharedMaterials { get { return (Material[])slots.Clone(); } set { slots = (Material[])value.Clone(); } }
        // Reading material(s) gives this renderer its own copy of a material the first time, as Unity does.
        public Material material
        {
            get { return slots.Length > 0 ? Own(0) : null; }
            set
            {
                if (slots.Length == 0) slots = new Material[1];
                slots[0] = value;
            }
        }
        public Material[] materials
        {
            get
            {
                for (int i = 0; i < slots.Length; i++) Own(i);
                return (Material[])slots.Clone();
            }
            set { slots = (Material[])value.Clone(); }
        }

        Material Own(int i)
        {
            if (slots[i] != null && !own.Contains(slots[i]))
            {
                slots[i] = new Material(slots[i]) { name = slots[i].name + " (Instance)" };
                own.Add(slots[i]);
            }
            return slots[i];
        }

        // A clone shares the original's material instances, so it makes its own on first read.
        internal override void OnCloned() { own = new List<Material>(); }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];

        public bool useWorldSpace { get; set; } = true;
        public float widthMultiplier { get; set; } = 1f;
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    public class Shader : Object
    {
        Shader() { }
        /// <summary>
        /// Any name gives a new Shader that carries that name in this stub, unlike Unity, whose
        /// Shader.Find returns null when no shader of that name exists; each call here also gives a
        /// distinct object.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Mesh : Object { }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }
}
