using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// The small pieces with no target to shoot (JOBS.md 45-47): the HUD layout on a camera of its
    /// own, a window whose camera UIViewport clips to its corners, and a turning searchlight.
    /// </summary>
    public static class LevelExtras
    {
        /// <summary>
        /// A HUD camera (not the main one; one unit a pixel, so 1920 x 1080 units) with corner
        /// badges that HUDContainer aligns to its edges, 20 in: a skull top left with a tombstone
        /// under it, left edges matched; a bat top right with a lantern left of it, tops matched;
        /// and a HUDGroup, placed off the origin until its Start, holding a coffin bottom right
        /// with a crow above it, right edges matched.
        /// </summary>
        public static void HudLayout(Level level)
        {
            GameObject go = Obj("HUDCamera", null, LevelScene.Width / 2, 2000);
            go.AddComponent<Camera>().orthographicSize = 540;
            HUDContainer hud = go.AddComponent<HUDContainer>();
            hud.marginLeft = hud.marginRight = hud.marginTop = hud.marginBottom = 20;
            HUDItem skull = Item("SkullBadge", go, 160, 160, hud, VerticalAlign.Top, hud, HorizontalAlign.Left);
            Item("Tombstone", go, 240, 80, skull, VerticalAlign.Top, skull, HorizontalAlign.AlignLeft).marginTop = 10;
            HUDItem bat = Item("BatBadge", go, 160, 160, hud, VerticalAlign.Top, hud, HorizontalAlign.Right);
            Item("Lantern", go, 80, 120, bat, VerticalAlign.AlignTop, bat, HorizontalAlign.Right).marginRight = 10;
            GameObject group = Obj("CornerGroup", go, 300, -200);
            group.AddComponent<HUDGroup>();
            HUDItem coffin = Item("CoffinBadge", group, 160, 160, hud, VerticalAlign.Bottom, hud, HorizontalAlign.Right);
            Item("Crow", group, 100, 60, coffin, VerticalAlign.Bottom, coffin, HorizontalAlign.AlignRight).marginBottom = 10;
        }

        private static HUDItem Item(string name, GameObject parent, float width, float height, HUDBase vertical, VerticalAlign v, HUDBase horizontal, HorizontalAlign h)
        {
            GameObject go = Obj(name, parent);
            Renderer(go, name.ToLower(), width, height);
            HUDItem item = go.AddComponent<HUDItem>();
            item.verticalAlignObject = vertical;
            item.verticalAlign = v;
            item.horizontalAlignObject = horizontal;
            item.horizontalAlign = h;
            return item;
        }

        /// <summary>
        /// A haunted house window high in the first view (x 4200..4440, y -160..-340) and the camera
        /// UIViewport clips to its two corners on the main camera's screen, at the main camera's
        /// scale (fullSize 540).
        /// </summary>
        public static void Viewport(Level level)
        {
            GameObject window = Obj("Window", level.World, 4320, -250);
            Renderer(window, "window", 240, 180).sortingLayerName = "Background";
            GameObject go = Obj("WindowCamera", null, -2000, -600);
            go.AddComponent<Camera>();
            UIViewport viewport = go.AddComponent<UIViewport>();
            viewport.topLeft = Obj("WindowTopLeft", window, -120, 90).transform;
            viewport.bottomRight = Obj("WindowBottomRight", window, 120, -90).transform;
            viewport.fullSize = 540;
        }

        /// <summary>A searchlight's beam in the sky over the level, turning 2 degrees a frame.</summary>
        public static void Searchlight(Level level)
        {
            GameObject go = Obj("Searchlight", level.World, 3400, -200);
            Renderer(go, "searchlight", 60, 400).sortingLayerName = "Background";
            go.AddComponent<LightRotator>().Speed = 2;
        }
    }
}
