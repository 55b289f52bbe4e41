// Stand-in for Unity's 2D rendering types: Camera, Ray, Renderer, SpriteRenderer, MeshRenderer, TextMesh,
// SortingLayer, Sprite, Texture, Texture2D, and the no-effect Material, Shader, Graphics, RenderTexture,
// Gizmos and ScriptableObject. Nothing is drawn.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The first enabled Camera on an active GameObject tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.IsDestroyed || !go.activeInHierarchy || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    foreach (Camera cam in go.GetComponents<Camera>())
                    {
                        if (cam.enabled)
                        {
                            return cam;
                        }
                    }
                }
                return null;
            }
        }

        // Orthographic only: half the screen height spans orthographicSize world units.
        public Ray ScreenPointToRay(Vector3 position)
        {
            float halfW = Screen.width / 2f;
            float halfH = Screen.height / 2f;
            Vector3 offset = new Vector3((position.x - halfW) / halfH * orthographicSize,
                (position.y - halfH) / halfH * orthographicSize, 0f);
            return new Ray(transform.position + offset, Vector3.forward);
        }

        // The inverse of ScreenPointToRay; z is kept.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float halfW = Screen.width / 2f;
            float halfH = Screen.height / 2f;
            Vector3 cam = transform.position;
            return new Vector3((position.x - cam.x) / orthographicSize * halfH + halfW,
                (position.y - cam.y) / orthographicSize * halfH + halfH, position.z);
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;

        /// <summary>Host-side: the renderer's size at scale 1, set by the scene builder.</summary>
        public Vector3 size;

        public int sortingLayerID;
        public int sortingOrder;

        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 scaled = new Vector3(size.x * Math.Abs(scale.x), size.y * Math.Abs(scale.y), size.z * Math.Abs(scale.z));
                return new Bounds(transform.position, scaled);
            }
        }

        /// <summary>True when the bounds overlap the main camera's view (in x and y).</summary>
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                if (cam == null || !enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }
                float viewH = cam.orthographicSize;
                float viewW = viewH * Screen.width / Screen.height;
                Vector3 centre = cam.transform.position;
                Bounds b = bounds;
                return b.min.x <= centre.x + viewW && b.max.x >= centre.x - viewW
                    && b.min.y <= centre.y + viewH && b.max.y >= centre.y - viewH;
            }
        }

        public string sortingLayerName
        {
            get
            {
                foreach (SortingLayer layer in SortingLayer.layers)
                {
                    if (layer.id == sortingLayerID)
                    {
                        return layer.name;
                    }
                }
                return "";
            }
            set { sortingLayerID = SortingLayer.NameToID(value); }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;

        // Unity's SpriteRenderer.size is a Vector2: a view of Renderer.size (z kept).
        public new Vector2 size
        {
            get { return base.size; }
            set { base.size = new Vector3(value.x, value.y, base.size.z); }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public struct SortingLayer
    {
        private static readonly SortingLayer[] All =
        {
            new SortingLayer(0, "Default", 0),
            new SortingLayer(1, "Background", 1),
            new SortingLayer(2, "Middleground", 2),
            new SortingLayer(3, "Foreground", 3),
            new SortingLayer(4, "Characters", 4),
            new SortingLayer(5, "Front", 5),
            new SortingLayer(6, "GUI Layer", 6),
        };

        private SortingLayer(int id, string name, int value)
        {
            this.id = id;
            this.name = name;
            this.value = value;
        }

        public int id { get; }
        public string name { get; }
        public int value { get; }

        /// <summary>A copy of the fixed list, in drawing order.</summary>
        public static SortingLayer[] layers
        {
            get { return (SortingLayer[])All.Clone(); }
        }

        /// <summary>The id of the named layer; 0 (Default) when there is none.</summary>
        public static int NameToID(string name)
        {
            foreach (SortingLayer layer in All)
            {
                if (layer.name == name)
                {
                    return layer.id;
                }
            }
            return 0;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect };
        }
    }

    public enum TextureFormat
    {
        RGB24,
        RGBA32,
        ARGB32,
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Only the size is read: width and height from the PNG's IHDR chunk (big-endian).
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            if (data[12] != 'I' || data[13] != 'H' || data[14] != 'D' || data[15] != 'R')
            {
                return false;
            }
            width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
            height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
            return true;
        }
    }

    // No effect: nothing is rendered.
    public class RenderTexture : Texture
    {
    }

    // No effect: shaders are the renderer's work.
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    // No effect: shaders are the renderer's work.
    public class Material : Object
    {
        public Material(Shader shader)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    // No effect: nothing is rendered.
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
        }
    }

    // No effect: gizmos are drawn by the editor only.
    public static class Gizmos
    {
        public static Color color;

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }
    }

    // A plain base class for data assets.
    public class ScriptableObject : Object
    {
    }
}
