// Part of the stand-in for the Unity engine: textures, materials, shaders and renderers (state only, nothing drawn).
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public partial class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public partial class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
    }

    public partial class Shader : Object
    {
        public bool isSupported { get { return true; } }
        /// <summary>
        /// This returns a new shader for any name, whereas Unity returns null when no shader has
        /// that name.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public partial class Material : Object
    {
        private readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader { get; set; }
        public Material(Shader shader) { this.shader = shader; }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetFloat(string name, float v) { props[name] = v; }
        public void SetTexture(string name, Texture t) { props[name] = t; }
        public Texture GetTexture(string name) { object v; return props.TryGetValue(name, out v) ? v as Texture : null; }
    }

    public partial class Renderer : Component
    {
        private Material[] mMaterials = new Material[0];
        public bool enabled { get; set; } = true;
        public Material[] materials { get { return mMaterials; } set { mMaterials = value ?? new Material[0]; } }
        public Material material { get { return mMaterials.Length > 0 ? mMaterials[0] : null; } set { if (mMaterials.Length == 0) mMaterials = new Material[1]; mMaterials[0] = value; } }
    }

    public partial class SkinnedMeshRenderer : Renderer { }

    public static partial class Graphics
    {
        /// <summary>
        /// This does nothing here, whereas Unity renders source into dest through the material.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest, Material mat) { }
    }
}
