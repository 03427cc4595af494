// Stand-in for UnityEngine: assets (textures, clips, materials, bundles) that keep their values and draw nothing.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public FilterMode filterMode { get; set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
        Texture2D() : this(2, 2) { }

        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

        /// <summary>
        /// This only checks that data is non-empty: nothing is decoded and width and height keep
        /// their values. Unity decodes PNG or JPG data, resizes the texture and returns false for
        /// bytes it cannot decode.
        /// </summary>
        public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }

        public void Apply() { }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }

    public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

    public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

    public class AudioClip : Object
    {
        public float length { get; set; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// This always gives a shader, unlike Unity, where an unknown name gives null.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }

        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }
        public Vector2 mainTextureScale { get; set; } = Vector2.one;
        public int renderQueue { get; set; }

        /// <summary>
        /// The property name is ignored, so any colour property overwrites color. Unity sets only
        /// the named property, and SetFloat here stores nothing.
        /// </summary>
        public void SetColor(string propertyName, Color value) { color = value; }
        public Color GetColor(string propertyName) { return color; }
        public void SetFloat(string propertyName, float value) { }
        public void SetTexture(string propertyName, Texture value) { mainTexture = value; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { mainTextureOffset = offset; }
        public void SetTextureScale(string propertyName, Vector2 scale) { mainTextureScale = scale; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; set; }
        public Rect rect { get; set; }
    }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    public class AssetBundle : Object
    {
        string text;

        /// <summary>
        /// A bundle of a file that exists (null for a missing file): a file with content holds one text asset, the file's
        /// text; the assets of a blank file are blank placeholders.
        /// </summary>
        public static AssetBundle CreateFromFile(string path)
        {
            if (!System.IO.File.Exists(path)) return null;
            return new AssetBundle { name = System.IO.Path.GetFileName(path), text = System.IO.File.ReadAllText(path) };
        }

        public Object Load(string name) { return Load(name, typeof(Object)); }
        public Object Load(string name, Type type)
        {
            if (text.Length > 0 && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(text) { name = name };
            return Resources.Load(name, type);
        }
        public T LoadAsset<T>(string name) where T : Object { return (T)Load(name, typeof(T)); }
        public Object mainAsset { get { return new GameObject(name, true); } }
        public void Unload(bool unloadAllLoadedObjects) { }
    }
}
