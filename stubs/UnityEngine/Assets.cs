// Stand-in of the Unity engine written for this project: asset types. They hold their values only;
// nothing is drawn or played.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal = 0
    }

    public enum TextAnchor
    {
        UpperLeft = 0,
        UpperCenter = 1,
        MiddleLeft = 3,
        MiddleCenter = 4,
        MiddleRight = 5
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public sealed class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public static class ImageConversion
    {
        // Takes the size from a PNG header; other data is not an image this stand-in reads.
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            if (data == null || data.Length < 24 || data[0] != 0x89 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G')
            {
                return false;
            }
            tex.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            tex.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite sprite = new Sprite();
            sprite.rect = rect;
            sprite.name = texture.name;
            return sprite;
        }
    }

    public sealed class Shader : Object
    {
        /// <summary>
        /// Every name gives a new shader here; Unity's Shader.Find returns null when no shader of
        /// that name exists.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    public class Material : Object
    {
        internal Material()
        {
        }

        /// <summary>
        /// The shader argument is dropped here; in Unity the material keeps it as its shader.
        /// </summary>
        public Material(Shader shader)
        {
        }

        public Vector2 mainTextureOffset { get; set; }
    }

    // Every character is one fontSize wide.
    public sealed class Font : Object
    {
        public void RequestCharactersInTexture(string characters, int size, FontStyle style)
        {
        }

        /// <summary>
        /// Always true here; Unity returns false for a character that is not yet in the font
        /// texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            info = new CharacterInfo();
            info.advance = size;
            return true;
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] m_Bytes;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(m_Bytes), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }

    public sealed class AudioClip : Object
    {
    }

    public sealed class Mesh : Object
    {
    }
}
