// Stand-in for the Unity engine, not the engine: camera, sprites, textures, sound and UI images.
using System;
using System.Buffers.Binary;
using System.IO;

namespace UnityEngine
{
    /// <summary>An orthographic camera on a 640 x 960 screen, centred on its own position.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The screen size is fixed at 640 x 960 here, while Unity gives the size of the actual
        /// screen.
        /// </summary>
        public int pixelWidth => 640;

        public int pixelHeight => 960;

        public float orthographicSize = 5;

        /// <summary>
        /// The first live camera is returned, whatever its tag, unlike Unity, which looks for a
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => allCameras.Length > 0 ? allCameras[0] : null;

        public static Camera[] allCameras => Engine.Live<Camera>();

        float UnitsPerPixel => 2 * orthographicSize / pixelHeight;

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (p.y - pixelHeight / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (p.y - c.y) / UnitsPerPixel + pixelHeight / 2f, p.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public int sortingOrder;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
    }

    public class Sprite : Object
    {
        /// <summary>
        /// The rect and pivot are ignored; the sprite only takes the texture's name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;
    }

    public static class Resources
    {
        /// <summary>The PNG Resources/path.png beside the program, with the size from its header; null when absent.</summary>
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file))
            {
                return null;
            }
            byte[] png = File.ReadAllBytes(file);
            return new Texture2D { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
    }
}
