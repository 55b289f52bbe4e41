/*
 * Plays the Horror level's castle set pieces through the GameTest harness. Each test starts a new
 * game on the second tape and pans to one piece. It then drives the piece with shots, forced
 * animation clips and sent messages, and checks score, achievements and animator flags. Most tests
 * then pause, exit (which saves) and continue, to check that the piece comes back in its saved
 * state; for a dead piece that is usually a disabled collider.
 */
using Chick;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Horror level's set pieces 32-37 (JOBS.md), played from the menu as a player would.</summary>
    public class HorrorCastleTests : GameTest
    {
        /// <summary>
        /// Read through the singleton on every use, never cached, so after a continue it follows
        /// whichever player is current.
        /// </summary>
        private static int Score => Player.Instance.Score;

        private static Chick.Achievement Achievement(int i) => AchievementsController.Instance.Achievements[i];

        /// <summary>
        /// A disabled collider is how these tests tell a dead piece after a restore; a missing
        /// object or collider throws here instead of returning false.
        /// </summary>
        private static bool Live(string name) => Find<Collider2D>(name).enabled;

        /// <summary>A new Horror game, past its intro clip, panned by a drag of dx.</summary>
        private void Horror(int dx)
        {
            NewGame("Lvl2Button");
            // "wait 3" lets the intro clip finish, and the drag pans the view to the piece; a drag
            // of 0 leaves the view where the level starts.
            Play("wait 3", "drag " + dx);
        }

        [Fact]
        public void GarlicOnLookingDraculaMakesHimMortal()
        {
            Horror(2690);
            // Garlic thrown while Dracula isn't looking leaves him invincible. Only after the look
            // clip is forced does the second garlic make him mortal.
            Play("shoot Dracula", "shoot Garlic", "wait 2");
            Assert.True(Find<Dracula>("Dracula").Invincible);
            Play("play Dracula dracula_look", "shoot Garlic", "wait 2", "shoot Dracula", "send Dracula Die");
            // Killing him scores 100, brings achievement 24 to progress 10 and unlocks it.
            Assert.Equal((100, 10, true), (Score, Achievement(24).Progress, Achievement(24).Unlocked));
            ExitAndContinue("Horror", "wait 3");
            Assert.False(Live("Dracula"));
        }

        [Fact]
        public void LightningShocksFrankensteinUntilItsResetAndTheShockedOneDies()
        {
            Horror(1790);
            Frankenstein frankie = Find<Frankenstein>("Frankenstein");
            // The switch lifts Frankenstein's invincibility, and a Reset of the lightning restores
            // it and moves him. So the first shot below hits an invincible target, and the kill
            // needs the switch thrown again.
            Play("shoot LightningSwitch");
            Assert.False(frankie.Invincible);
            float x = frankie.transform.position.x;
            Play("send Lightning Reset", "wait 1");
            Assert.True(frankie.Invincible);
            Assert.NotEqual(x, frankie.transform.position.x);
            Play("shoot Frankenstein", "shoot LightningSwitch", "shoot Frankenstein", "send Frankenstein Die");
            Assert.Equal((100, true), (Score, Achievement(23).Unlocked));
            ExitAndContinue("Horror", "wait 3");
            Assert.False(Live("Frankenstein"));
        }

        [Fact]
        public void CandleChainThenTheHeadMakesThePossessedPuke()
        {
            Horror(940);
            // The three candles in order, then the head, give 230 points, unlock achievement 25,
            // and set the possessed one's die flag and the priest's win flag.
            Play("shoot CandleOff1", "shoot CandleOff2", "shoot CandleOff3", "shoot Head");
            Assert.Equal((230, true), (Score, Achievement(25).Unlocked));
            Assert.True(Find<Animator>("Puke").GetBool("die") && Find<Animator>("Priest").GetBool("win"));
            ExitAndContinue("Horror", "wait 3");
            // The ?? chain is null only when none of the three candles came back after the
            // restore.
            Assert.Null(Host.Find("CandleOff1") ?? Host.Find("CandleOff2") ?? Host.Find("CandleOff3"));
            Assert.False(Live("Besess"));
            Assert.True(Live("Priest"));
        }

        [Fact]
        public void TheLastCandleScoresATierUp()
        {
            Horror(0);
            Play("shoot CandleOn1", "shoot CandleOn2");
            // Two lit candles give 20 and unlock achievement 35. After the restore they stay gone,
            // and the third one alone adds 100, which makes 120.
            Assert.Equal((20, true), (Score, Achievement(35).Unlocked));
            ExitAndContinue("Horror", "wait 3");
            Assert.Null(Host.Find("CandleOn1") ?? Host.Find("CandleOn2"));
            Play("shoot CandleOn3");
            Assert.Equal(120, Score);
        }

        [Fact]
        public void TheButtonLowersTheSkeletonTwiceAndThenItDiesATierUp()
        {
            Horror(0);
            Transform skeleton = Host.Find("Skeleton").transform;
            // Within a second of the button the skeleton is down at y -840 or lower. Six seconds
            // later it has risen back to between -200 and -170, and a second press lowers it again
            // for the kill.
            Play("shoot SkeletonButton", "wait 1");
            Assert.True(skeleton.position.y <= -840);
            Play("wait 6");
            Assert.InRange(skeleton.position.y, -200, -170);
            Play("shoot SkeletonButton", "wait 1", "shoot Skeleton", "send Skeleton Die");
            Assert.Equal(100, Score);
            ExitAndContinue("Horror", "wait 3");
            Assert.Equal(0, Find<Button>("SkeletonButton").GetSaveValue());
            Assert.False(Live("Skeleton"));
        }

        [Fact]
        public void ScreamsPhoneShotsThenTheLadysPhoneShotFinishesIt()
        {
            Horror(9000);
            // The phone shot on Scream, then Reset and Calling, turns on the lady's phone flag.
            // Her own phone shot and Finish bring the score to 170. After the restore, Scream
            // stays dead and the lady is still live.
            Play("play Scream scream_phone", "shoot Scream", "send Scream Reset", "send Scream Calling");
            Assert.True(Find<Animator>("ScreamLady").GetBool("phone"));
            Play("play ScreamLady scream_chick_phone", "shoot ScreamLady", "send Scream Finish");
            Assert.Equal(170, Score);
            ExitAndContinue("Horror", "wait 3");
            Assert.False(Live("Scream"));
            Assert.True(Live("ScreamLady"));
        }
    }
}
