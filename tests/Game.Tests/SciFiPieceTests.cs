/*
 * Drives the SciFi level through GameTest's scripted Play commands. Each test starts a new game,
 * scrolls the camera with drag commands, and fires at named objects only after ShootClear has
 * waited for a clear shot. Tests check score changes and achievement unlocks by index. Several
 * then leave with ExitAndContinue to confirm that dead or removed pieces stay that way when the
 * level is resumed. Scene objects are looked up by name through Host.Find and Find<T>, so renaming
 * one breaks the matching test.
 */
using System.Linq;
using Chick;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The SciFi level's set pieces (JOBS.md 26-31 and 44), played from the menu as a player would.</summary>
    public class SciFiPieceTests : GameTest
    {
        /// <summary>
        /// Read fresh on each access, so saving it into a local before a shot gives the baseline
        /// for the expected score difference.
        /// </summary>
        private static int Score => Player.Instance.Score;

        private static bool Unlocked(int achievement) => AchievementsController.Instance.Achievements[achievement].Unlocked;

        /// <summary>Shoots the target as a player would: on screen, the gun loaded, no chicken running in front of it.</summary>
        private void ShootClear(string name)
        {
            Transform target = Host.Find(name).transform;
            // Polls with a limit of 30 until the target is on screen, the player is not reloading,
            // and a zero-length ray at the target's position hits no other object carrying
            // ChickenSpawn, so an overlapping chicken cannot be what the shot hits.
            WaitFor(() => OnScreen(target.gameObject) && !Player.Instance.Reloading
                && !Physics2D.RaycastAll(target.position, Vector2.zero).Any(hit => hit.transform != target && hit.transform.GetComponent<ChickenSpawn>() != null), 30);
            Play("shoot " + name);
        }

        [Fact]
        public void StargateLampsRepeatedFourRoundsReleaseTheGateChicken()
        {
            NewGame();
            Play("wait 3", "drag 1000");
            Led[] leds = Find<Stargate>("Stargate").Leds;
            // Round r shoots lamps 0 through r in order, so four rounds fire 1 + 2 + 3 + 4 = 10
            // shots; each round first waits until lamp 0 is no longer invincible.
            for (int round = 0; round < 4; round++)
            {
                WaitFor(() => !leds[0].Invincible);
                for (int i = 0; i <= round; i++)
                {
                    ShootClear("Led" + i);
                }
            }
            // Achievement 29 is still locked right after the last shot and turns on only once
            // GateChicken exists, by which time Led0 has been removed.
            Assert.False(Unlocked(29));
            WaitFor(() => Host.Find("GateChicken") != null);
            Assert.True(Unlocked(29));
            Assert.Null(Host.Find("Led0"));
            int score = Score;
            Play("wait 0.5");
            ShootClear("GateChicken");
            Assert.Equal(score + 100, Score);
            // The dead gate chicken and the absent Water must both survive leaving and resuming
            // the level.
            ExitAndContinue("SciFi", "wait 0.5");
            Assert.True(Find<Stargate>("Stargate").GateChicken.Dead);
            Assert.Null(Host.Find("Water"));
        }

        [Fact]
        public void R2D2ButtonBringsTheMagnetAndTheHitRobotSendsItUp()
        {
            NewGame();
            Play("wait 3");
            ShootClear("R2D2");
            ShootableObject robot = Find<ShootableObject>("R2D2");
            Transform magnet = Host.Find("Magnet").transform;
            // A first hit on the robot alone leaves it alive and adds nothing to the score.
            Assert.Equal((false, 0), (robot.Dead, Score));
            ShootClear("ButtonR2");
            // The button is worth 10.
            Assert.Equal(10, Score);
            WaitFor(() => robot.GetComponent<Animator>().GetBool("rise"));
            // The expected height sums to -1000 + 70 + 50 - 20 = -900, compared with exact float
            // equality.
            Assert.Equal(-1000 + 70 + 50 - 20, magnet.position.y);
            ShootClear("R2D2");
            Play("wait 1");
            Assert.True(Unlocked(27));
            // Hitting the risen robot adds 100 (10 becomes 110) and leaves the magnet above -900,
            // its height when the robot rose.
            Assert.Equal(110, Score);
            Assert.True(magnet.position.y > -900);
            // Die is sent directly rather than waited for, and R2D2 must be gone 0.1 seconds
            // later.
            Play("send R2D2 Die", "wait 0.1");
            Assert.Null(Host.Find("R2D2"));
        }

        [Fact]
        public void BlackChickRisesInViewAndItsFlashErasesMemory()
        {
            NewGame();
            Play("wait 3");
            BlackChick chick = Find<BlackChick>("BlackChick");
            // Waits up to 25 for the chick to reach exactly y = -920, then expects it centred
            // horizontally on the main camera.
            WaitFor(() => chick.transform.position.y == -920, 25);
            Assert.Equal(Camera.main.transform.position.x, chick.transform.position.x);
            // Flash and EraseMemory are sent as messages; the flash must leave a non-zero alpha,
            // and erasing memory unlocks achievement 30.
            Play("send BlackChick Flash", "wait 0.1");
            Assert.True(GUIBehavior.Instance.Flash.color.a > 0);
            Play("send BlackChick EraseMemory");
            Assert.True(Unlocked(30));
            int score = Score;
            ShootClear("BlackChick");
            Play("send BlackChick Die", "wait 0.1");
            Assert.Equal(score + 100, Score);
            ExitAndContinue("SciFi", "wait 0.5");
            chick = Find<BlackChick>("BlackChick");
            // On resume the chick is still dead, with its collider disabled.
            Assert.True(chick.Dead && !chick.GetComponent<Collider2D>().enabled);
        }

        [Fact]
        public void SpaceshipChickenFliesInAndIsShotDown()
        {
            NewGame();
            Play("wait 3");
            GameObject ship = null;
            // The assignment inside the condition keeps the found object, so later checks can
            // still read it while it is inactive.
            WaitFor(() => (ship = Host.Find("Enterprice")) != null, 20);
            int score = Score;
            ShootClear("Enterprice");
            Play("wait 0.1");
            // A hit deactivates the ship and scores 50. It reactivates within 20, its y must stay
            // within 40 either way over half a second, and a second hit brings the total to +100.
            Assert.False(ship.activeSelf);
            Assert.Equal(score + 50, Score);
            WaitFor(() => ship.activeSelf, 20);
            float y = ship.transform.position.y;
            Play("wait 0.5");
            Assert.InRange(ship.transform.position.y, y - 40, y + 40);
            ShootClear("Enterprice");
            Play("wait 0.1");
            Assert.Equal(score + 100, Score);
        }

        [Fact]
        public void ThinkerShotWhileTheBoardShows42ScoresMoreAndThinksDeep()
        {
            NewGame();
            Play("wait 3", "drag -1920");
            SpriteRenderer board = Find<SpriteRenderer>("Numbers");
            Sprite answer = board.GetComponent<Numbers>().superNumber;
            // Pushes the thinker up to 30 times, always at least once, until the board shows the
            // superNumber sprite; each push plays the animation, sends OnPushEnd by hand and waits
            // 0.4.
            for (int i = 0; i < 30 && (i == 0 || board.sprite != answer); i++)
            {
                Play("play Thinker thinker_push", "send Thinker OnPushEnd", "wait 0.4");
            }
            Assert.Same(answer, board.sprite);
            int score = Score;
            ShootClear("Thinker");
            Play("send Thinker Die");
            // Hitting the thinker while the answer shows scores 200 and unlocks achievement 31.
            Assert.Equal(score + 200, Score);
            Assert.True(Unlocked(31));
            ExitAndContinue("SciFi", "wait 0.5");
            Assert.True(Find<Thinker>("Thinker").Dead);
        }

        [Fact]
        public void CameraManPowerLoaderAndTrollScreen()
        {
            NewGame();
            Play("wait 3");
            ShootableObject man = Find<ShootableObject>("CameraMan");
            int score = Score;
            ShootClear("CameraMan");
            // The camera man dies on the first hit, for 50 points.
            Assert.Equal((true, score + 50), (man.Dead, Score));
            Play("send CameraMan OnCameraShot");
            float x = man.transform.position.x;
            Play("wait 1");
            // After OnCameraShot, his x must not change over one second.
            Assert.Equal(x, man.transform.position.x);
            // drag 2880 scrolls on to the power loader and buttons, and the score baseline is
            // taken again there.
            Play("send CameraMan Die", "drag 2880");
            score = Score;
            ShootClear("PowerLoader");
            Play("send PowerLoader Die");
            Assert.True(Unlocked(28));
            ShootClear("ButtonTroll");
            Animator screen = Find<Animator>("TrollScreen");
            Assert.True(screen.enabled && screen.GetBool("on"));
            Play("send TrollScreen HandleAchiv");
            Assert.True(Unlocked(37));
            // The 100 + 10 matches the power loader and troll button shots between the two score
            // reads.
            Assert.Equal(score + 100 + 10, Score);
            ExitAndContinue("SciFi", "wait 0.5");
            Assert.True(Find<ShootableObject>("CameraMan").Dead && Find<PowerLoader>("PowerLoader").Dead);
        }

        [Fact]
        public void HoleButtonSignalOpensTheHoleHidesItsLidAndAgainOnContinue()
        {
            NewGame();
            Play("wait 3", "drag 2880");
            ShootClear("ButtonHole");
            Assert.True(Find<Animator>("Hole").GetBool("open"));
            Assert.Null(Host.Find("HoleLid"));
            ExitAndContinue("SciFi", "wait 0.5");
            Assert.True(Find<Animator>("Hole").GetBool("open"));
            // The ?? makes the assertion fail if either the lid or the button still exists after
            // resuming.
            Assert.Null(Host.Find("HoleLid") ?? Host.Find("ButtonHole"));
        }
    }
}
