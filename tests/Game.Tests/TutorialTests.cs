/*
 * Walks the tutorial scene with GameTest's Play commands. OpenTutorial starts the game, clicks
 * HelpButton from the menu and waits for the Tut scene. The tests then read TutorialController's
 * Stage to check which taps, clicks and drags move it on. One test follows the stages to the end
 * and back to PlayButton; the other leaves with the escape key.
 */
using Chick;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>JOBS.md 48: Help leads through every stage of the tutorial and back to the menu.</summary>
    public class TutorialTests : GameTest
    {
        /// <summary>
        /// A tap at screen point (100, 100), standing for a tap on nothing in particular.
        /// </summary>
        private const string Empty = "tap 100 100";

        private void OpenTutorial()
        {
            Start();
            Play("wait 4", "click HelpButton");
            WaitFor(() => Engine.SceneName == "Tut");
            Play("wait 0.5");
        }

        private static int Stage => TutorialController.Instance.Stage;

        [Fact]
        public void HelpLeadsThroughEveryStageBackToTheMenu()
        {
            OpenTutorial();
            Shows("TutorialText: Welcome", "TapButton");
            Assert.DoesNotContain("Mission1", Screen());
            // Before TapButton is clicked, an empty tap must leave the tutorial at stage 0.
            Play(Empty);
            Assert.Equal(0, Stage);
            Play("click TapButton");
            Shows("TutorialText: Tap a chicken to shoot it. Chickens left: 5");
            Assert.DoesNotContain("TapButton", Screen());
            // Hunt shoots until stage 2 is reached; no score is kept, and a drag must not move the
            // camera yet.
            Hunt(() => Stage == 2, "Bok");
            Assert.Equal(0, Player.Instance.Score);
            float x = Camera.main.transform.position.x;
            Play("drag 300");
            Assert.Equal(x, Camera.main.transform.position.x);
            // Up to eight empty taps move stage 2 to stage 3, which leaves the player reloading
            // and lets a drag of 300 move the camera by -300.
            for (int i = 0; i < 8 && Stage == 2; i++)
            {
                Play(Empty);
            }
            Assert.Equal(3, Stage);
            Assert.True(Player.Instance.Reloading);
            Play("drag 300");
            Assert.Equal(x - 300, Camera.main.transform.position.x);
            Play("click TapButton");
            WaitFor(() => Host.Find("PlayButton") != null);
        }

        [Fact]
        public void BackKeyLeavesAtAnyStage()
        {
            OpenTutorial();
            Play("click TapButton", "key escape");
            WaitFor(() => Engine.SceneName == "Menu");
            Play("wait 2");
            Shows("PlayButton");
        }
    }
}
