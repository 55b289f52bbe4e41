/*
 * Checks three Horror-level extras once a new game is past its intro. They are the badge positions
 * measured from the HUD camera, the window camera's viewport rect as the main view pans, and the
 * searchlight's rotation over one second of waiting.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Horror level's HUD layout, window viewport and searchlight (JOBS.md 45-47).</summary>
    public class LevelExtrasTests : GameTest
    {
        [Fact]
        public void HudBadgesAlignToTheScreenEdgesAndToEachOther()
        {
            NewGame("Lvl2Button");
            Play("wait 3");
            Transform hud = Host.Find("HUDCamera").transform;
            // The HUD has its own camera, distinct from the main one, so badge positions are taken
            // relative to it.
            Assert.NotSame(hud.GetComponent<Camera>(), Camera.main);
            string[] items = { "SkullBadge", "Tombstone", "BatBadge", "Lantern", "CoffinBadge", "Crow" };
            // Relative to the HUD camera, whose view is 1920 x 1080 with 20 margins; the group's children too.
            (float, float)[] at = items.Select(n => Host.Find(n).transform.position - hud.position).Select(p => (p.x, p.y)).ToArray();
            Assert.Equal(new[] { (-860f, 440f), (-820f, 310f), (860f, 440f), (730f, 460f), (860f, -440f), (890f, -320f) }, at);
            Assert.All(items, n => Assert.Equal("GUI Layer", Find<SpriteRenderer>(n).sortingLayerName));
        }

        [Fact]
        public void WindowCameraFollowsTheWindowAsTheCameraPans()
        {
            NewGame("Lvl2Button");
            Play("wait 3");
            Camera window = Find<Camera>("WindowCamera");
            // The window spans x 4200..4440 and y -160..-340; the view x 2880..4800 and y -1140..-60.
            AssertRect(1320 / 1920f, 800 / 1080f, 240 / 1920f, 180 / 1080f, window.rect);
            Play("drag -600");
            // A drag of -600 moves the view 600 to the right, so x drops to 1320 - 600 = 720 while
            // y and size stay the same. An orthographic size of 90 is half the window's 180
            // height.
            AssertRect(720 / 1920f, 800 / 1080f, 240 / 1920f, 180 / 1080f, window.rect);
            Assert.Equal(90, window.orthographicSize, 3);
        }

        private static void AssertRect(float x, float y, float width, float height, Rect rect)
        {
            Assert.Equal(x, rect.x, 4);
            Assert.Equal(y, rect.y, 4);
            Assert.Equal(width, rect.width, 4);
            Assert.Equal(height, rect.height, 4);
        }

        [Fact]
        public void SearchlightTurnsTwoDegreesAFrame()
        {
            NewGame("Lvl2Button");
            Play("wait 3");
            Transform light = Host.Find("Searchlight").transform;
            float z = light.eulerAngles.z;
            Play("wait 1");
            // One second of waiting is expected to add 300 degrees, wrapped with % 360 because
            // eulerAngles reads from 0 to 360, and compared to two places.
            Assert.Equal((z + 300) % 360, light.eulerAngles.z, 2);
        }
    }
}
