// Stand-in for Unity's art and sound: placeholders by name. Nothing is drawn or played;
// a render texture holds only what the host puts into it.
using System.IO;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace UnityEngine
{
    /// <summary>
    /// Unity's Sprite has no public constructor and is made with Sprite.Create; here a name is
    /// enough.
    /// </summary>
    public class Sprite : Object { public Sprite(string _name) => name = _name; }
    public class Material : Object { public Material(string _name) => name = _name; }
    public class AudioClip : Object { public AudioClip(string _name) => name = _name; }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        internal override string Shows() => sprite ? "[" + sprite.name + "]" : null;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Debug.Log("Music: " + clip);
        public void PlayOneShot(AudioClip _clip) => Debug.Log("Sound: " + _clip);
    }

    public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; }
    public class MeshFilter : Component { public Mesh sharedMesh; }
    public class MeshRenderer : Component { }

    public enum TextureFormat { RGBA32 }

    public class RenderTexture : Object
    {
        public static RenderTexture active;
        public readonly int width, height;
        public readonly Color[] pixels;

        /// <summary>
        /// The depth argument is ignored here, while Unity allocates a depth buffer of that many
        /// bits.
        /// </summary>
        public RenderTexture(int _width, int _height, int _depth)
        {
            width = _width;
            height = _height;
            pixels = new Color[_width * _height];
        }
    }

    /// <summary>Pixels bottom row first, as Unity holds them.</summary>
    public class Texture2D : Object
    {
        readonly int width, height;
        Color[] pixels;

        /// <summary>
        /// The format and mip chain are ignored here; Unity builds the texture in the given format.
        /// </summary>
        public Texture2D(int _width, int _height, TextureFormat _format, bool _mipChain)
        {
            width = _width;
            height = _height;
            pixels = new Color[_width * _height];
        }

        public void ReadPixels(Rect _source, int _destX, int _destY)
        {
            RenderTexture source = RenderTexture.active;
            for (int y = 0; y < (int)_source.height; y++)
                for (int x = 0; x < (int)_source.width; x++)
                    pixels[(_destY + y) * width + _destX + x] = source.pixels[((int)_source.y + y) * source.width + (int)_source.x + x];
        }

        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] _pixels) => pixels = (Color[])_pixels.Clone();
        /// <summary>
        /// Does nothing here, while Unity uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            using var image = new Image<Rgba32>(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color c = pixels[y * width + x];
                    image[x, height - 1 - y] = new Rgba32(c.r, c.g, c.b, c.a);
                }
            using var stream = new MemoryStream();
            image.SaveAsPng(stream);
            return stream.ToArray();
        }
    }
}
