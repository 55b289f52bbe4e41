// Stand-in for Unity's 2D physics: Collider2D, BoxCollider2D, RaycastHit2D and Physics2D.RaycastAll as
// a point pick (the ray runs along z, so only the origin's x and y count).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);

        // True when the box (position + offset, size × |lossyScale|) holds the point's x and y.
        internal bool HoldsPoint(Vector2 point)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 centre = transform.position + (Vector3)offset;
            float halfW = size.x * Math.Abs(scale.x) / 2f;
            float halfH = size.y * Math.Abs(scale.y) / 2f;
            return point.x >= centre.x - halfW && point.x <= centre.x + halfW
                && point.y >= centre.y - halfH && point.y <= centre.y + halfH;
        }
    }

    public struct RaycastHit2D
    {
        public RaycastHit2D(Collider2D collider, Vector2 point)
        {
            this.collider = collider;
            this.point = point;
        }

        public Collider2D collider { get; }
        public Vector2 point { get; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }
    }

    public static class Physics2D
    {
        /// <summary>A hit for each enabled BoxCollider2D on an active object whose box holds the origin,
        /// in object creation order.</summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (GameObject go in Engine.Objects)
            {
                if (go.IsDestroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                foreach (BoxCollider2D box in go.GetComponents<BoxCollider2D>())
                {
                    if (box.enabled && box.HoldsPoint(origin))
                    {
                        hits.Add(new RaycastHit2D(box, origin));
                    }
                }
            }
            return hits.ToArray();
        }
    }
}
