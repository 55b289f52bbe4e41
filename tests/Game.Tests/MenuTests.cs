/*
 * Exercises the menu flows from a cold start. Each test calls Start, feeds typed commands, and
 * checks the printed screen, the output log or singleton state. Where a save is needed, a SciFi
 * round is actually played and exited. Persistence is checked with Host.Quit then Start on the
 * same data folder. Log lines tagged [Ads] or [OpenURL], or from the sign-in service, show what
 * the game asked of the outside world.
 */
using System;
using System.Text.RegularExpressions;
using Example;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The menu jobs, played from the Splash as a player would.</summary>
    public class MenuTests : GameTest
    {
        /// <summary>
        /// Four seconds reach the menu from a start; the splash test finds the splash still up at
        /// 2.5 seconds and the menu there by 4.
        /// </summary>
        private const string Menu = "wait 4";

        /// <summary>Plays a SciFi round for a moment and leaves it by pause → exit, which saves the game.</summary>
        private void SaveAGame()
        {
            // Five seconds in the first level, then pause and exit, write the save that Continue
            // and the Yes/No prompt depend on. The last wait lets the menu come back.
            Play(Menu, "click PlayButton", "wait 2", "click Lvl1Button", "wait 5", "click Pause", "wait 1", "click Exit", "wait 3");
        }

        /// <summary>
        /// Steps at most 300 times 0.03 seconds, about 9 seconds, and stops as soon as done holds.
        /// Unlike WaitFor it doesn't assert, so callers check the outcome themselves.
        /// </summary>
        private void StepUntil(Func<bool> done)
        {
            for (int i = 0; i < 300 && !done(); i++)
            {
                Play("wait 0.03");
            }
        }

        private void Open(string button)
        {
            Play(Menu, "click " + button, "wait 2");
        }

        [Fact]
        public void SplashFadesOutIntoTheMenu()
        {
            Start();
            Play("wait 2.5");
            Assert.StartsWith("scene Splash", Screen());
            // Midway through the splash, the picture's alpha is somewhere strictly inside the
            // fade.
            Assert.InRange(Find<UITexture>("SplashPicture").color.a, 0.1f, 0.9f);
            Play("wait 1.5");
            Assert.StartsWith("scene Menu", Screen());
        }

        [Fact]
        public void MainMenuScalesInWithoutContinueAndBackQuits()
        {
            Start();
            // Stopping on the menu's first frame catches the Play button still scaling in; one
            // second later it is at full scale.
            StepUntil(() => Engine.SceneName == "Menu");
            Assert.True(Find<Transform>("PlayButton").localScale.x < 1);
            Play("wait 1");
            Assert.Equal(Vector3.one, Find<Transform>("PlayButton").localScale);
            Assert.Contains("LogoLocalizedPart [LogoFront 1]", Screen());
            // With no save yet there is no Continue button, and escape on the main menu quits.
            Assert.DoesNotContain("ContinueButton", Screen());
            Play("key escape");
            Assert.True(Engine.HasQuit);
        }

        [Fact]
        public void GermanShowsTheGermanLogoPart()
        {
            Start(language: SystemLanguage.German);
            Play(Menu);
            // A German start picks the LogoFront2 sprite, where English shows LogoFront.
            Assert.Contains("LogoLocalizedPart [LogoFront2 1]", Screen());
        }

        [Fact]
        public void WithASavePlayAsksFirstAndNoKeepsTheSave()
        {
            Start();
            SaveAGame();
            Play("click PlayButton", "wait 1");
            Assert.Contains("YesButton", Screen());
            // No closes the prompt and keeps both the save and the Continue button. Yes instead
            // goes on to the level picker.
            Play("click NoButton", "wait 2");
            Assert.DoesNotContain("YesButton", Screen());
            Assert.Contains("ContinueButton", Screen());
            Assert.True(Singleton<ProgressSaveLoad>.Instance.IsSaved);
            Play("click PlayButton", "wait 1", "click YesButton", "wait 2");
            Assert.Contains("Lvl1Button", Screen());
        }

        [Fact]
        public void LevelPickerGoesBackOrPicksHorror()
        {
            Start();
            Open("PlayButton");
            Assert.Contains("Lvl1Button [TapeSciFi 1]\nLvl2Button [TapeHorror 1]", Screen());
            Assert.DoesNotContain("PlayButton", Screen());
            // Escape returns from the picker to the main menu. Picking Horror sets the next level,
            // and the loading screen shows the ghost mission icon.
            Play("key escape", "wait 2");
            Assert.Contains("PlayButton", Screen());
            Play("click PlayButton", "wait 2", "click Lvl2Button", "wait 1");
            Assert.Equal(LoadingMenu.LevelNames.Horror, LoadingMenu.NextLevel);
            Assert.Contains("Mission2 [ghost_icon 1]", Screen());
        }

        [Fact]
        public void LoadingShowsTheNewGameThenTheLevel()
        {
            Start();
            Open("PlayButton");
            Play("click Lvl1Button", "wait 0.8");
            string screen = Screen();
            Assert.Contains("Mission2 [bok_icon 1]\nMission2Count: x ", screen);
            Assert.Contains("Mission3 [alien_chk_icon 1]\nMission3Count: x ", screen);
            // The first SciFi mission's target may be the roll or the trooper, so either icon is
            // accepted, with any count.
            Assert.Matches(new Regex(@"Mission1 \[(roll|trooper)_icon 1\]\nMission1Count: x \d+"), screen);
            Assert.Contains("Score: 0\nLevelLabel: Level 1 targets", screen);
            Assert.Matches(new Regex(@"TipLabel: Tip: [A-Z]"), screen);
            float fill = 0;
            // The lambda stores the first positive fill it sees. If the scene changes before the
            // bar moves, fill stays 0 and the range check below fails.
            StepUntil(() => Engine.SceneName != "Menu" || (fill = Find<UISprite>("ProgressBar").fillAmount) > 0);
            Assert.InRange(fill, 0.3f, 0.9f);
            StepUntil(() => Engine.SceneName != "Menu");
            Assert.Equal("SciFi", Engine.SceneName);
            // Starting a new game, unlike Continue, logs no ad line.
            Assert.DoesNotContain(Output, line => line.StartsWith("[Ads]"));
        }

        [Fact]
        public void ContinueResumesTheSavedLevelAfterAnAd()
        {
            Start();
            SaveAGame();
            float saved = Singleton<ProgressSaveLoad>.Instance.Data._roundTimeLeft;
            Play("click ContinueButton", "wait 3");
            Assert.StartsWith("scene SciFi", Screen());
            Assert.Contains("[Ads] video video shown", Output);
            // Three seconds after Continue, the round's time left is within 3 of the saved value,
            // and the save is cleared once the round is resumed.
            Assert.InRange(Singleton<GameController>.Instance.RoundTimeLeft, saved - 3, saved);
            Assert.False(Singleton<ProgressSaveLoad>.Instance.IsSaved);
        }

        [Fact]
        public void OptionsToggleAndAreKeptAcrossRuns()
        {
            Start();
            Open("OptionsButton");
            Play("click SpeakerButton", "wait 1");
            Assert.Contains("SpeakerButton [ButtonOffSounds 1]", Screen());
            // The speaker button mutes the sounds source. After a quit and restart the screen
            // still shows it off, and the note button then mutes the music source.
            Assert.True(Singleton<AudioController>.Instance.SoundsSource.mute);
            Host.Quit();
            Start();
            Open("OptionsButton");
            Assert.Contains("SpeakerButton [ButtonOffSounds 1]\nNoteButton [ButtonOnSFX 1]", Screen());
            Play("click NoteButton", "wait 1");
            Assert.Contains("NoteButton [ButtonOffSFX 1]", Screen());
            Assert.True(Singleton<AudioController>.Instance.MusicSource.mute);
        }

        [Fact]
        public void AchievementsShowEveryRowAndGooglePlayAfterSignIn()
        {
            Start();
            SaveAGame();
            Play("click AchievementsButton", "wait 2");
            string screen = Screen();
            // Every achievement row prints a name, a description and a progress, and 40 such rows
            // are expected. The one round played counts as 0.1 toward its goal of ten.
            Assert.Equal(40, Regex.Matches(screen, @"Name: .+\nDescription: .+\nProgress \[AchievementProgress [\d.]+\]").Count);
            Assert.Contains("Name: Regular Visitor\nDescription: Start 10 rounds\nProgress [AchievementProgress 0.1]", screen);
            Play("click AchievementsButton", "wait 1");
            // After the second click, the output log holds the ADDICTION achievement reported as 1
            // step.
            Assert.Contains("[Google Play] achievement ACHIEVEMENT_ID_ADDICTION: 1 steps", Output);
            Play("click HomeButton", "wait 2");
            Assert.Contains("PlayButton", Screen());
        }

        [Fact]
        public void LeaderboardsShowTheLocalTopTenAndOnlineOnlyAfterSignIn()
        {
            Start();
            // Plays a round, shoots one target for 50, waits out the round, declines the ad and
            // opens the leaderboards from the end screen.
            Play(Menu, "click PlayButton", "wait 2", "click Lvl1Button", "wait 5", "shoot Roll4", "wait 100", "click AdNo", "wait 3", "click GameLeaderboards", "wait 5");
            Assert.Contains("NameLabel: [FFAE00]1.[-]  Player\nScoreLabel: 50\nHomeButton", Screen());
            Assert.Contains("LocalButton [localbest_applied 1]\nOnlineButton [worldbest 1]", Screen());
            Play("click OnlineButton", "wait 2");
            // Before sign-in, the online tab doesn't switch the manager online. After the sign-in
            // button posts 50 as Player One, the online tab lists that name, while the local tab
            // still shows the default one.
            Assert.False(Singleton<HighscoresManager>.Instance.HSOnline);
            Play("click GLeaderboardsButton", "wait 1");
            Assert.Contains("[Google Play] leaderboard YOUR_LEADERBOARD_ID: 1. Player One 50", Output);
            Play("click OnlineButton", "wait 2");
            Assert.Contains("NameLabel: [FFAE00]1.[-]  Player One\nScoreLabel: 50", Screen());
            Assert.Contains("LocalButton [localbest 1]\nOnlineButton [worldbest_over 1]", Screen());
            Play("click LocalButton", "wait 2");
            Assert.Contains("NameLabel: [FFAE00]1.[-]  Player\nScoreLabel: 50", Screen());
            Play("key escape", "wait 2");
            Assert.Contains("PlayButton", Screen());
        }

        [Fact]
        public void WithoutSignInTheOnlineButtonStaysDisabled()
        {
            Start(noSignIn: true);
            Open("LeaderboardsButton");
            Play("click GLeaderboardsButton", "wait 1", "click OnlineButton", "wait 2");
            // Without sign-in, the online button stays disabled even after the sign-in button is
            // pressed, and the list shows the no-scores label.
            Assert.Equal(UIButtonColor.State.Disabled, Find<UIButton>("OnlineButton").state);
            Assert.Contains("OnlineButton [worldbest 1]\nNoScoresLabel: No scores yet", Screen());
        }

        [Fact]
        public void CreditsLoopTheirTwoTexts()
        {
            Start();
            Open("OptionsButton");
            Play("click InfoButton", "wait 2");
            Transform text1 = Find<Transform>("Text1");
            Transform text2 = Find<Transform>("Text2");
            // Text1 starts above Text2. After 26 seconds Text2 is 1300 above Text1, so the texts
            // have looped past each other.
            Assert.True(text1.localPosition.y > text2.localPosition.y);
            Play("wait 26");
            Assert.Equal(1300, text2.localPosition.y - text1.localPosition.y, 1);
            Play("key escape", "wait 2");
            Assert.Contains("PlayButton", Screen());
        }

        [Fact]
        public void MoreGamesOpensTheStore()
        {
            Start();
            Play(Menu, "click PiratesButton", "wait 1");
            // Only the store link's prefix is checked.
            Assert.Contains(Output, line => line.StartsWith("[OpenURL] market://details?id="));
        }

        [Fact]
        public void OfflineAdClosesOnlyAfterItsCountdown()
        {
            Start(offline: true);
            SaveAGame();
            Play("click ContinueButton", "wait 2", "click CloseButton", "wait 0.1");
            // Close during the countdown leaves the offline ad up, with the close button's alpha
            // printed below 1. Tapping the ad opens a store link, and after the countdown Close
            // returns to SciFi.
            Assert.Contains("CloseButton [ButtonClose 0.", Screen());
            Play("click AdPlace", "wait 4");
            Assert.Contains(Output, line => Regex.IsMatch(line, @"^\[OpenURL\] market://details\?id=com\.example\.\w+$"));
            Play("click CloseButton", "wait 2");
            Assert.StartsWith("scene SciFi", Screen());
        }
    }
}
