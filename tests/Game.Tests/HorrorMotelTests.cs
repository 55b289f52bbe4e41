/*
 * Plays the motel set pieces of the Horror level the same way: a new game on the second tape, a
 * pan to one of two positions, then shots, forced clips and messages, with score and state
 * checked. Several tests exit and continue, then pan again before shooting, to prove that hit
 * counts, angles and animator states were restored. The vampire test instead restarts the round
 * and waits for a new controller.
 */
using Chick;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The Horror level's set pieces 38-43 (HorrorMotel), played from the menu as a player would.</summary>
    public class HorrorMotelTests : GameTest
    {
        /// <summary>
        /// Both pans are drag commands; each test replays the same one after a continue, before any
        /// further shot.
        /// </summary>
        private const string Near = "drag -1200", Far = "drag -2900";

        private static int Score => Player.Instance.Score;

        private static Animator AnimatorOf(string name) => Find<Animator>(name);

        /// <summary>A Horror game, the intro over, the camera panned to the piece.</summary>
        private void Horror(string drag)
        {
            NewGame("Lvl2Button");
            Play("wait 3", drag);
        }

        [Fact]
        public void ClockHandTurnsTwiceAndTheThirdHitStopsItAfterARestore()
        {
            Horror(Near);
            Play("shoot ClockHand", "shoot ClockHand");
            // Two hits turn the hand to 190 degrees for 30 points. The comparison is an exact
            // float one, so it relies on the angle landing on 190 exactly.
            Assert.Equal((30, 190f), (Score, Host.Find("ClockHand").transform.eulerAngles.z));
            ExitAndContinue("Horror", "wait 3", Near);
            ClockHand hand = Find<ClockHand>("ClockHand");
            // After the restore, the score, the 190 degrees and a save value of 0 all carry over.
            // The third hit then adds 100, sets the hand to 75 degrees and kills it.
            Assert.Equal((30, 190f, (sbyte)0), (Score, hand.transform.eulerAngles.z, hand.GetSaveValue()));
            Play("shoot ClockHand");
            Assert.Equal((130, 75f, true), (Score, hand.transform.eulerAngles.z, hand.Dead));
        }

        [Fact]
        public void ShowerDuckAndBananaScoreTheirBonusAndAreRestored()
        {
            Horror(Near);
            // The duck shot plus the banana-stab shot give 120. After the restore both start in
            // their second idle state, and one more shot on each adds 100 in all and kills both.
            Play("shoot ShowerChicken", "play ShowerKiller shower_killer_banana_stab", "shoot ShowerKiller");
            Assert.Equal(120, Score);
            ExitAndContinue("Horror", "wait 3", Near);
            Assert.True(AnimatorOf("ShowerChicken").GetCurrentAnimatorStateInfo(0).IsName("shower_chicken_idle2"));
            Assert.True(AnimatorOf("ShowerKiller").GetCurrentAnimatorStateInfo(0).IsName("shower_killer_idle2"));
            Play("shoot ShowerChicken", "shoot ShowerKiller");
            Assert.Equal((220, true, true), (Score, Find<ShowerChicken>("ShowerChicken").Dead, Find<ShowerKiller>("ShowerKiller").Dead));
        }

        [Fact]
        public void SawChickenKetchupIsRestoredAndTheLameOneScoresMoreOnceItIsDead()
        {
            Horror(Near);
            Play("shoot SawChicken");
            Assert.Equal(20, Score);
            ExitAndContinue("Horror", "wait 3", Near);
            // The first shot's ketchup state comes back as the shotK flag. Killing the saw chicken
            // and then the lame one takes the score from 20 to 130. The short wait comes before
            // the check that both objects are gone.
            Assert.True(AnimatorOf("SawChicken").GetBool("shotK"));
            Play("shoot SawChicken", "send SawChicken Die", "shoot SawChickenLame", "send SawChickenLame Die", "wait 0.1");
            Assert.Equal(130, Score);
            Assert.Null(Host.Find("SawChicken") ?? Host.Find("SawChickenLame"));
        }

        [Fact]
        public void VampireBackKillsTheFrontUntilTheMirrorBreaksThenUpgradesIt()
        {
            Horror(Far);
            Play("shoot VampireBack");
            // Shooting the back first kills the front outright for 25 points.
            Assert.Equal((25, true, true), (Score, Find<VampireFront>("VampireFront").Dead, AnimatorOf("VampireFront").GetBool("die")));
            GameController round = GameController.Instance;
            Play("click Pause", "wait 1", "click Restart");
            // Restart is not a continue: the wait ends only once the singleton points at a
            // controller other than the old round's.
            WaitFor(() => GameController.Instance != round);
            // In the new round the mirror is broken first, so the back shot sets the front's
            // shotMirror flag. The front's own shot then brings the score to 130.
            Play("wait 3", Far, "shoot MirrorChickens", "shoot VampireBack");
            Assert.True(AnimatorOf("VampireFront").GetBool("shotMirror"));
            Play("shoot VampireFront");
            Assert.Equal(130, Score);
        }

        [Fact]
        public void FreddyDiesOfThreePaperHitsAndSavesTheHitsLeft()
        {
            Horror(Far);
            Freddy freddy = Find<Freddy>("Freddy");
            // Each paper hit follows the showing-paper clip, played forward once and reversed once
            // here. After two hits the saved value is 1, the hits left of three. A third hit after
            // Reset ends him at 190 with the shotPaper3x flag.
            Play("play Freddy freddy_showing_paper", "shoot Freddy", "send Freddy Reset", "play Freddy freddy_showing_paper reverse", "shoot Freddy");
            Assert.Equal((40, (sbyte)1), (Score, freddy.GetSaveValue()));
            Play("send Freddy Reset", "shoot Freddy");
            Assert.Equal((190, true), (Score, freddy.Dead));
            Assert.True(AnimatorOf("Freddy").GetBool("shotPaper3x"));
        }

        [Fact]
        public void GraveGoesHatTrickUnlocksAndDodgerIsShotOnceShootable()
        {
            Horror(Far);
            // The shot grave is gone at once. Two hat-trick kills leave achievement 32 at progress
            // 0, and the third unlocks it.
            Play("shoot Grave1");
            Assert.Null(Host.Find("Grave1"));
            Play("shoot HatTrickChick1", "send HatTrickChick1 Die", "shoot HatTrickChick2", "send HatTrickChick2 Die");
            Assert.Equal(0, AchievementsController.Instance.Achievements[32].Progress);
            Play("shoot HatTrickChick3", "send HatTrickChick3 Die");
            Assert.True(AchievementsController.Instance.Achievements[32].Unlocked);
            Play("shoot Dodger1");
            // The first shot on the dodger sets its dodge flag. Ending the dodge and clearing
            // invincibility lets the next shot kill it, taking the score from 150 to 210.
            Assert.Equal((150, true), (Score, AnimatorOf("Dodger1").GetBool("dodge")));
            Play("send Dodger1 OnDodgeEnd", "send Dodger1 SetInvincible 0", "shoot Dodger1");
            Assert.Equal((210, false, true), (Score, AnimatorOf("Dodger1").GetBool("dodge"), Find<DodgeShootableObject>("Dodger1").Dead));
        }
    }
}
