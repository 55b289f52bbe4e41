// Stand-in for UnityEngine.Rect: a 2D rectangle by position and size, with exact equality.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public static bool operator ==(Rect l, Rect r)
        {
            return l.x == r.x && l.y == r.y && l.width == r.width && l.height == r.height;
        }

        public static bool operator !=(Rect l, Rect r)
        {
            return !(l == r);
        }

        public override bool Equals(object other)
        {
            return other is Rect o && x.Equals(o.x) && y.Equals(o.y) && width.Equals(o.width) && height.Equals(o.height);
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, width, height);
        }
    }
}
