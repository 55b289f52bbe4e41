/*
 * Plays the SciFi and Horror levels as scripted input steps given to Play (taps, shots, drags,
 * clicks, key presses and waits). Each test checks the result through the text on screen, the
 * objects that can be found, and the live GameController and Player instances. Each test starts
 * its round with NewGame, or with TimeOut, which adds one scoring shot and a long wait.
 * ShowsGameOver holds the checks that the game-over cases share. Game and Shooter are looked up
 * again on each use, so they follow the new instance that a restart or scene load creates.
 */
using System;
using System.Linq;
using Chick;
using Example;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The SciFi and Horror jobs (JOBS.md 14-25), played from the menu as a player would.</summary>
    public class GameJobTests : GameTest
    {
        /// <summary>
        /// A tap here counts as a shot that hits nothing: after it the hit streak drops to 0 while
        /// the total shot count rises, so the tests use it to lower accuracy or to spend the
        /// magazine.
        /// </summary>
        private const string Backdrop = "tap 100 1050";

        private static GameController Game => GameController.Instance;
        private static Player Shooter => Player.Instance;

        /// <summary>
        /// The number of targets that mission index (0 to 2) still needs; it is 0 once that
        /// mission's count shows a tick.
        /// </summary>
        private static int Left(int mission) => Game.Missions[mission].Count;

        /// <summary>A number as the game shows it: thousands apart, and blank for 0.</summary>
        private static string N(int n) => n.ToString("### ###");

        /// <summary>The round played out with 50 points scored: 100 s, then the ad offer when one can be had.</summary>
        private void TimeOut(bool offline = false)
        {
            NewGame(offline: offline);
            // Roll5 is worth 50 and is the only shot, so the game-over checks expect 100%
            // accuracy; the long wait runs past the 100:00 the timer shows at the start.
            Play("wait 3", "shoot Roll5", "wait 100");
        }

        private void ShowsGameOver(string time, string accuracy)
        {
            // Neither the ad offer nor the won-round panel may be up while the game-over panel
            // shows.
            Assert.DoesNotContain("AdDesc", Screen());
            Assert.DoesNotContain("RoundLevel", Screen());
            Shows("GameLevel: 1", "GameTime: " + time, "GameAccuracy: " + accuracy, "GameScore: " + N(50));
        }

        [Fact]
        public void RoundStartsAfterTheIntroClip()
        {
            NewGame();
            Play("wait 0.5");
            Assert.True(Game.Paused);
            Shows("ClipText: # 1", "Timer: 100:00", "Score: 0", "Mission1 [roll_icon 1]\nMission1Count: x 3", "Mission2 [bok_icon 1]\nMission2Count: x 20", "Mission3 [alien_chk_icon 1]\nMission3Count: x 30");
            Play("wait 3");
            Assert.False(Game.Paused);
            Assert.DoesNotContain("ClipText", Screen());
            // 3.5 s were waited but 97 to 99.5 s remain, so only 0.5 to 3 s ran on the round
            // clock; the clip kept it paused for the rest.
            Assert.InRange(Game.RoundTimeLeft, 97, 99.5f);
        }

        [Fact]
        public void ShotsHitOrMissAndEmptyTheMagazineUntilReloaded()
        {
            NewGame();
            Play("wait 3", "shoot Roll5");
            Assert.Null(Host.Find("Roll5"));
            Assert.NotNull(Host.Find("Puff"));
            Shows("Score: " + N(50));
            Hunt(() => Shooter.HitInRow == 1, "Bok");
            Play(Backdrop);
            // Roll5, one Bok and the backdrop make three shots with two hits, and the miss resets
            // the streak.
            Assert.Equal((0, 2, 3), (Shooter.HitInRow, Shooter.ShotsHitRound, Shooter.ShotsTotalRound));
            Assert.DoesNotContain("Bullet6", Screen());
            // Five of these six taps empty the eight-round magazine; the sixth comes while
            // reloading.
            Play(Backdrop, Backdrop, Backdrop, Backdrop, Backdrop, Backdrop);
            Assert.True(Shooter.Reloading);
            Assert.Same(Shooter.MyViewfinder.ReloadSprite, Shooter.MyViewfinder.GetComponent<SpriteRenderer>().sprite);
            Assert.DoesNotContain("Bullet1", Screen());
            Play("wait 1.2");
            Assert.False(Shooter.Reloading);
            Shows("Bullet1", "Bullet8");
            // The tap made while reloading was not counted, so the total stops at the magazine's
            // 8.
            Assert.Equal(8, Shooter.ShotsTotalRound);
        }

        [Fact]
        public void DraggingPansWithinTheLevelAndTheParallaxFollows()
        {
            NewGame();
            Transform camera = Camera.main.transform, far = Host.Find("SciFiFar").transform;
            Play("wait 3", "drag -600");
            // A drag of -600 moves the camera 600 right of the level's middle, and its height
            // stays at CameraY.
            Assert.Equal((LevelScene.Width / 2 + 600, LevelScene.CameraY), (camera.position.x, camera.position.y));
            Play("drag -9000");
            // The -9000 drag overshoots, so the camera stops at Width - 960 with the far layer at
            // 1600; dragging back stops at 960 with the layer at 0.
            Assert.Equal((LevelScene.Width - 960, 1600f), (camera.position.x, far.localPosition.x));
            Play("drag 9000");
            Assert.Equal((960f, 0f), (camera.position.x, far.localPosition.x));
        }

        [Fact]
        public void ChickensSpawnOffScreenRunAndDie()
        {
            NewGame();
            GameObject bok = null;
            WaitFor(() => (bok = Host.Find("Bok")) != null);
            Assert.False(OnScreen(bok, 0));
            float x = bok.transform.position.x;
            Play("wait 1");
            // Rounded to whole units, Bok covers 250 in one waited second.
            Assert.Equal(250, Mathf.Abs(bok.transform.position.x - x), 0);
            WaitFor(() => OnScreen(bok));
            // A second Bok is picked before the shooting so that one chicken is left to run off
            // the level.
            GameObject runner = Host.FindAll("Bok").First(g => g != bok);
            Hunt(() => !bok.activeSelf, "Bok");
            TextMesh points = Host.Find("PointsText").GetComponent<TextMesh>();
            float y = points.transform.position.y;
            Play("wait 0.5");
            Assert.Equal("5", points.text);
            // Shooting a Bok shows 5 points in a PointsText that rises.
            Assert.True(points.transform.position.y > y);
            WaitFor(() => !runner.activeSelf, 40);
            // When the runner goes inactive it is more than 60 units past one edge of the level.
            Assert.True(runner.transform.position.x < -60 || runner.transform.position.x > LevelScene.Width + 60);
            // A random speed is 150 - 19 to 150 + 40 along the way the trooper runs, either way.
            Find<ChickenSpawner>("TrooperSpawner").flags = ChickenExtraInfo.RANDOM_SPEED;
            // 300 steps of 0.05 s cover 15 s of spawning, and every trooper alive at each step is
            // checked.
            for (int i = 0; i < 300; i++)
            {
                Play("wait 0.05");
                Assert.All(Host.FindAll("Trooper"), t => Assert.InRange(Mathf.Abs(t.GetComponent<ChickenSpawn>().speed.x), 131, 190));
            }
        }

        [Fact]
        public void MissionsCountDownAndTheWonRoundContinuesInTheOtherLevel()
        {
            NewGame();
            Play("wait 3", "shoot Roll4");
            Shows("Mission1Count: x 2");
            Play("shoot Roll5", "shoot Roll6", "drag -835", "shoot Roll7");
            Shows("Mission1Count:   ✓");
            // Four rolls at 50 each give the score of 200.
            Assert.Equal((0, 200), (Left(0), Shooter.Score));
            Hunt(() => Game.End, "Bok", "AlienChick");
            // Ending the round pauses it, with all three missions at zero.
            Assert.Equal((true, 0, 0), (Game.Paused, Left(1), Left(2)));
            int score = Shooter.Score, accuracy = Mathf.CeilToInt(100f * Shooter.ShotsHitRound / Shooter.ShotsTotalRound);
            // Integer and floor rounding matter here; e.g. score 1234 with 50 s left and 90%
            // accuracy gives 123, floor(0.007 × 1234 = 8.64) = 8, and floor(0.009 × 1234 = 11.1) =
            // 11, so the total is 1376. Accuracy is a float division before CeilToInt, so 9 hits
            // in 10 shots gives 90.
            int[] bonus = { score / 10, Mathf.FloorToInt(0.014f * Game.RoundTimeLeft / 100 * score), Mathf.FloorToInt(0.01f * accuracy / 100 * score) };
            int total = score + bonus.Sum();
            Play("wait 5");
            Shows("RoundLevel: 1", "RoundLevelBonus: +" + N(bonus[0]), "RoundTimeBonus: +" + N(bonus[1]), $"RoundAccuracy: {accuracy}%",
                "RoundAccuracyBonus: +" + N(bonus[2]), "RoundScore: " + N(score), "RoundTotal: " + N(total), "RoundStamp");
            Play("click RoundContinue");
            WaitFor(() => Engine.SceneName == "Horror");
            Play("wait 0.5");
            Shows("ClipText: # 2", "Mission1 [dracula_icon 1]\nMission1Count: x 10", "Mission2 [ghost_icon 1]\nMission2Count: x 24", "Mission3 [zombie_icon 1]\nMission3Count: x 32");
            // The round total carries into the Horror level as ScoreBonus.
            Assert.Equal(total, Shooter.ScoreBonus);
        }

        [Fact]
        public void RoundHomeThenContinueOpensTheNextStage()
        {
            NewGame("Lvl2Button");
            // Lvl2Button starts with the Horror level, which plays horror_music.
            Assert.Equal("horror_music", AudioController.Instance.MusicSource.clip.name);
            Play("wait 3", "shoot Bottle4", "shoot Bottle5", "shoot Bottle6");
            Hunt(() => Game.End, "Ghost", "Zombie");
            Play("click RoundHome");
            Assert.Equal(N(Shooter.ScoreBonus), Find<UILabel>("RoundTotal").text);
            // Right after the first RoundHome click the panel shows the total, and the scene is
            // still Horror.
            Assert.Equal("Horror", Engine.SceneName);
            Play("wait 1", "click RoundHome");
            ContinueFromMenu("SciFi");
            Play("wait 0.5");
            // Continuing from the menu opens SciFi at stage 2, with the trooper mission.
            Shows("ClipText: # 2", "Mission1 [trooper_icon 1]\nMission1Count: x 10");
        }

        [Fact]
        public void WatchedAdAddsTimeOnceThenTheGameEnds()
        {
            TimeOut();
            Shows("AdDesc: Out of time! Watch a short video to get an extra 25s");
            Assert.True(Game.Paused);
            Play("click AdYes", "wait 1");
            Shows("AdTimeLabel: +25s\nAdDesc: Thanks for watching!");
            Play("click AdOk", "wait 1");
            Assert.False(Game.Paused);
            Assert.InRange(Game.RoundTimeLeft, 23, 25);
            // The 25 s are added to the clock: 23 to 25 s remain after the wait, and the round's
            // total time is 100 + 25 = 125.
            Assert.Equal((125f, 1), (Game.RoundTotalTime, Game.RewardVideosWatched));
            Play("wait 25");
            // 125 s shows as 2m 05s.
            ShowsGameOver("2m 05s", "100%");
        }

        [Fact]
        public void DeclinedAdEndsTheGameAndSignInLaterUploadsTheRecord()
        {
            TimeOut();
            Play("wait 3", "click AdNo", "wait 1");
            // With the ad declined, the round stays at 100 s, shown as 1m 40s.
            ShowsGameOver("1m 40s", "100%");
            Play("wait 2", "click GameHome");
            WaitFor(() => Host.Find("PlayButton") != null);
            Assert.Null(Host.Find("ContinueButton"));
            Assert.DoesNotContain(Output, line => line.StartsWith("[Google Play] leaderboard"));
            Play("wait 1", "click LeaderboardsButton", "wait 2", "click GLeaderboardsButton", "wait 1");
            // The 50 is sent only after the player signs in from the leaderboards menu.
            Assert.Contains(Output, line => line.StartsWith("[Google Play] leaderboard") && line.EndsWith(" 50"));
        }

        [Fact]
        public void AdOfferRunOutEndsTheGameSentWhileSignedIn()
        {
            NewGame(first: new[] { "click LeaderboardsButton", "wait 2", "click GLeaderboardsButton", "wait 1", "click HomeButton", "wait 2" });
            // One hit and one miss give 50%; the ad offer is left unanswered, and 10.5 s later the
            // game is over.
            Play("wait 3", "shoot Roll5", Backdrop, "wait 100", "wait 10.5");
            ShowsGameOver("1m 40s", "50%");
            long best = 0;
            PlayGamesPlatform.Instance.LoadScores("YOUR_LEADERBOARD_ID", LeaderboardStart.TopScores, 10, LeaderboardCollection.Public, LeaderboardTimeSpan.AllTime, data => best = data.Scores[0].value);
            // The signed-in round's 50 is the top leaderboard score by the time the game-over
            // panel shows.
            Assert.Equal(50, best);
            Assert.Equal(2, PlayGamesPlatform.Instance.GetAchievement(GPGConsts.achievement_bang_bang).currentSteps);
            Play("wait 2", "click GameLeaderboards");
            WaitFor(() => Host.Find("LeaderboardsMenu") != null);
        }

        [Fact]
        public void OfflineTimeOutEndsTheGameAtOnce()
        {
            TimeOut(offline: true);
            // Offline, the time-out pauses and shows game over with no ad offer.
            Assert.True(Game.Paused);
            ShowsGameOver("1m 40s", "100%");
            Play("wait 1");
            Assert.NotNull(Host.Find("NewHighScore"));
            Play("wait 1", "click GamePlayAgain", "wait 8", "click CloseButton");
            WaitFor(() => Host.Find("Lvl1Button") != null);
            Play("wait 2", "click Lvl1Button");
            WaitFor(() => Engine.SceneName != "Menu");
            // No shot is fired in this second round, so its score cannot beat the first round's 50
            // and NewHighScore does not appear; 104 s covers the clip and the 100 s clock.
            Play("wait 104");
            Assert.NotNull(Host.Find("GameOverStamp"));
            Assert.Null(Host.Find("NewHighScore"));
        }

        [Fact]
        public void PauseResumeAndRestart()
        {
            NewGame();
            Play("wait 3", "shoot Roll5", "click Pause", "wait 1");
            Shows("PauseLabel: Level 1");
            float left = Game.RoundTimeLeft;
            Play("wait 2", Backdrop);
            // While paused, the clock holds and the backdrop tap is not counted as a shot.
            Assert.Equal((left, 1), (Game.RoundTimeLeft, Shooter.ShotsTotalRound));
            Play("key escape", "wait 1");
            Assert.DoesNotContain("PauseLabel", Screen());
            Assert.True(Game.RoundTimeLeft < left);
            // Game is looked up again on each use, so this copy tells the restarted round's
            // controller apart from the old one.
            GameController round = Game;
            Play("click Pause", "wait 1", "click Restart");
            WaitFor(() => Game != round && !Game.Paused);
            Assert.NotNull(Host.Find("Roll5"));
            Shows("Score: 0", "Mission1Count: x 3");
            Assert.False(ProgressSaveLoad.Instance.IsSaved);
        }

        [Fact]
        public void ExitSavesAndContinueRestoresTheRound()
        {
            NewGame();
            Play("wait 3", "shoot Roll5");
            // Hunting until mission 2 shows 18 means two of its 20 Bok were shot.
            Hunt(() => Left(1) == 18, "Bok");
            Play("wait 1.5", "shoot Roll4", "click Pause", "wait 1");
            float left = Game.RoundTimeLeft;
            Play("click Exit");
            ContinueFromMenu("SciFi");
            Play("wait 0.5");
            Assert.Null(Host.Find("Roll5") ?? Host.Find("Roll4"));
            Assert.NotNull(Host.Find("Roll6"));
            // The restored values match the saved ones: score 110 = two rolls × 50 + two Bok × 5;
            // four shots, all hits; and 8 - 4 = 4 rounds left, with four bullet icons.
            Assert.Equal((left, 110, 4, 4), (Game.RoundTimeLeft, Shooter.Score, Shooter.ShotsTotalRound, Shooter.Magazine));
            Assert.Equal(4, Enumerable.Range(1, 8).Count(i => Host.Find("Bullet" + i) != null));
            Assert.Equal((1, 18, 30), (Left(0), Left(1), Left(2)));
        }

        [Fact]
        public void AchievementsPopUpInTurnAndAreKept()
        {
            NewGame();
            string first = "AchivName: " + LangController.Instance.Get("5_achiv_name"), second = "AchivName: " + LangController.Instance.Get("6_achiv_name");
            Play("wait 3");
            Hunt(() => Shooter.HitInRow == 5, "Bok", "AlienChick");
            Play("wait 0.5");
            Shows(first);
            Hunt(() => Shooter.HitInRow == 10, "Bok", "AlienChick");
            // At a streak of 10 the first popup is still up; the second waits its turn and shows
            // after the next 3 s wait.
            Shows(first);
            Play("wait 3");
            Shows(second);
            Play("quit");
            // Quitting and starting again reloads the kept achievements, so both popups'
            // achievements stay unlocked and achievement 0 keeps progress 10.
            Start();
            Play("wait 4");
            Assert.True(AchievementsController.Instance.Achievements[5].Unlocked && AchievementsController.Instance.Achievements[6].Unlocked);
            Assert.Equal(10, AchievementsController.Instance.Achievements[0].Progress);
        }

        [Fact]
        public void MusicPerLevelFadesOnExitAndFollowsTheToggles()
        {
            NewGame();
            AudioController audio = AudioController.Instance;
            Assert.Equal(("scifi_music", true), (audio.MusicSource.clip.name, audio.MusicSource.isPlaying));
            Play("wait 3", "click Pause", "wait 1", "click Exit", "wait 0.4");
            // 0.4 s after Exit the music is mid-fade, neither at full volume nor silent.
            Assert.InRange(audio.MusicSource.volume, 0.01f, 0.99f);
            WaitFor(() => Host.Find("PlayButton") != null);
            Play("wait 1", "click OptionsButton", "wait 1", "click SpeakerButton", "wait 1", "click NoteButton", "wait 1", "click PlayButton", "wait 1", "click YesButton", "wait 2", "click Lvl2Button");
            WaitFor(() => Engine.SceneName == "Horror");
            Play("wait 1");
            // With both toggles clicked in the options, the Horror level starts with music and
            // sounds muted and no music playing.
            Assert.Equal((true, false, true), (audio.MusicSource.mute, audio.MusicSource.isPlaying, audio.SoundsSource.mute));
        }
    }
}
