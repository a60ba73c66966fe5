// Stand-in for Unity's rendering types (Renderer, SpriteRenderer, TextMesh, LineRenderer, Camera,
// Sprite, Texture, Texture2D): nothing is drawn, they keep what the game sets.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Behaviour
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return EngineLoop.FindObjects(typeof(Camera), false).Cast<Camera>()
                    .FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        /// <summary>Orthographic mapping: screen pixels (z = distance in front of the camera) to world.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Every camera maps as orthographic here, whereas a Unity camera is perspective unless
            // set orthographic.
            Vector3 local = new Vector3(
                (position.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                (position.y / Screen.height * 2f - 1f) * orthographicSize,
                position.z);
            return transform.position + transform.rotation * local;
        }

        /// <summary>Orthographic mapping: world to screen pixels, z being the distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                (local.y / orthographicSize + 1f) * 0.5f * Screen.height,
                local.z);
        }
    }

    public class Texture : Object
    {
        [SerializeField] internal int widthValue;
        [SerializeField] internal int heightValue;

        public int width
        {
            get { return widthValue; }
        }

        public int height
        {
            get { return heightValue; }
        }
    }

    public class Texture2D : Texture
    {
        [SerializeField] Color[] pixels;

        // A blank placeholder for art loaded by name.
        Texture2D() : this(128, 128)
        {
        }

        public Texture2D(int width, int height)
        {
            if (width <= 0 || height <= 0) throw new ArgumentException("Texture has out of range width / height");
            widthValue = width;
            heightValue = height;
        }

        Color[] Pixels()
        {
            if (pixels == null || pixels.Length != widthValue * heightValue) pixels = new Color[widthValue * heightValue];
            return pixels;
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > widthValue || y + blockHeight > heightValue)
                throw new ArgumentException("Texture rectangle is out of bounds");
            Color[] all = Pixels();
            Color[] result = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                Array.Copy(all, (y + j) * widthValue + x, result, j * blockWidth, blockWidth);
            return result;
        }

        public void SetPixels(Color[] colors)
        {
            // An array longer than width*height throws here too, though Unity's check, as its
            // message says, only rejects a shorter one.
            if (colors == null || colors.Length != widthValue * heightValue)
                throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, Pixels(), colors.Length);
        }

        /// <summary>
        /// Empty: Unity uploads the pixel changes to the GPU here. In this stub, GetPixels already
        /// sees what SetPixels wrote without it.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        [SerializeField] Texture2D textureValue;
        [SerializeField] Rect rectValue;
        [SerializeField] Vector2 pivotValue;

        Sprite()
        {
        }

        public Texture2D texture
        {
            get { return textureValue; }
        }

        public Rect rect
        {
            get { return rectValue; }
        }

        public Rect textureRect
        {
            get { return rectValue; }
        }

        /// <summary>The pivot in pixels from the rect's bottom-left corner.</summary>
        public Vector2 pivot
        {
            get { return pivotValue; }
        }

        /// <summary>As Unity: null for a null texture, an ArgumentException for a rect outside the texture.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            if (texture == null) return null;
            if (rect.x < 0 || rect.y < 0 || rect.x + rect.width > texture.width || rect.y + rect.height > texture.height)
                throw new ArgumentException(string.Format("Could not create sprite ({0}, {1}, {2}, {3}) from a {4}x{5} texture.",
                    rect.x, rect.y, rect.width, rect.height, texture.width, texture.height));
            Sprite s = new Sprite();
            s.textureValue = texture;
            s.rectValue = rect;
            s.pivotValue = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            return s;
        }
    }
}
