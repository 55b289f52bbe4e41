/*
 * Tests game rules in isolation: pure static calls for missions, and tiny scenes built on the fly
 * for controllers that need components. Scene registers a builder and loads it. Round and Hud hand
 * back components through locals that the builder fills, so those are set only once the load has
 * run it. Persistence is shown with Host.Quit and Start on the same data folder, and private state
 * is set or read by field name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Chick;
using Example;
using SRF.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static Example.SceneKit;

namespace Game.Tests
{
    /// <summary>
    /// Rules that need no level: missions, final score, the save, ads list, top ten, achievements,
    /// texts and the SRF pieces. Where a rule needs components, a tiny scene of its own holds them;
    /// the Splash scene's managers live on through it.
    /// </summary>
    public class RuleTests : GameTest
    {
        /// <summary>
        /// Every helper registers under the same scene name and loads it at once. Callers rely on
        /// the build having run by the time this returns.
        /// </summary>
        private static void Scene(Action build)
        {
            Engine.RegisterScene("RuleTest", build);
            Engine.LoadScene("RuleTest");
        }

        /// <summary>Inside a scene build: awakes but never enables, so no level HUD is wanted.</summary>
        private static T Disabled<T>(string name) where T : Behaviour
        {
            // The component is returned so that a build lambda can keep hold of it.
            T component = Obj(name).AddComponent<T>();
            component.enabled = false;
            return component;
        }

        private static (GameController, Player) Round()
        {
            // Both stay null until the build runs inside Scene.
            GameController game = null;
            Player player = null;
            Scene(() =>
            {
                game = Disabled<GameController>("GameController");
                player = Disabled<Player>("Player");
            });
            return (game, player);
        }

        /// <summary>The least GUIBehavior needs: an ammo bar, the pause, the darkness and the pop-up.</summary>
        private static GUIBehavior Hud()
        {
            GUIBehavior gui = null;
            Scene(() =>
            {
                Disabled<GameController>("GameController");
                GameObject hud = Obj("HUD");
                GameObject ammo = Obj("AmmoBar", hud);
                Obj("AmmoBack", ammo);
                // The pop-up starts inactive at y -625. Its labels are added description first, so
                // AchivDesc is child 0 and AchivName child 1, which the achievement test reads by
                // index.
                GameObject pop = Inactive(Obj("AchivPop", hud, 0, -625));
                Label("AchivDesc", pop).gameObject.AddComponent<Translator>();
                Label("AchivName", pop).gameObject.AddComponent<Translator>();
                gui = hud.AddComponent<GUIBehavior>();
                gui.AmmoBar = ammo;
                gui.AchivPop = pop;
                gui.PauseObject = Obj("Pause", hud);
                gui.Darkness = Obj("Darkness", hud).AddComponent<UISprite>();
            });
            return gui;
        }

        [Theory]
        [InlineData(LoadingMenu.LevelNames.SciFi, 2, HitObjectEnum.TROOPER, 10, HitObjectEnum.BOK, 24, HitObjectEnum.ALIENCHK, 32)]
        [InlineData(LoadingMenu.LevelNames.Horror, 3, HitObjectEnum.VAMPIRE, 15, HitObjectEnum.GHOST, 25, HitObjectEnum.ZOMBIE, 42)]
        [InlineData(LoadingMenu.LevelNames.SciFi, 4, HitObjectEnum.ROLL, 4, HitObjectEnum.BOK, 32, HitObjectEnum.ALIENCHK, 48)]
        [InlineData(LoadingMenu.LevelNames.Horror, 22, HitObjectEnum.BOTTLE, 9, HitObjectEnum.GHOST, 104, HitObjectEnum.ZOMBIE, 156)]
        public void MissionsForLevel(LoadingMenu.LevelNames stage, int level, HitObjectEnum t0, int c0, HitObjectEnum t1, int c1, HitObjectEnum t2, int c2)
        {
            Mission[] missions = null;
            // The missions array goes in null by ref and comes back as three targets with counts.
            // For example, SciFi level 2 gives 10 troopers, 24 boks and 32 alien chickens. Horror
            // level 22 gives 9 bottles, 104 ghosts and 156 zombies.
            GameController.GenerateMissionObjectives(ref missions, stage, level);
            Assert.Equal(new[] { (t0, c0), (t1, c1), (t2, c2) }, missions.Select(m => (m.Target, m.Count)));
        }

        [Fact]
        public void FinalScoreAddsLevelTimeAndAccuracyBonuses()
        {
            Start();
            (GameController game, Player player) = Round();
            game.Level = 3;
            // The chained SetField calls set the private round times: 30 of 100 seconds left is
            // 30%.
            game.SetField("_roundTimeTotal", 100f).SetField("_roundTimeLeft", 30f);
            player.Score = 1234;
            player.ScoreBonus = 50;
            player.ShotsTotalRound = 3;
            player.ShotsHitRound = 2;

            // The total adds bonus score, score and three of the parts, but not the accuracy
            // percent: 50 + 1234 + 370 + 5 + 8 = 1667. Two of three shots is 66.7, which becomes
            // 67, so the percent is rounded rather than cut.
            int total = game.CalucualteFinalScore(out int[] parts);
            // 10% × level 3 of 1234; 1.4% × 30% time left; 2 of 3 hit = 67%; 1% × 67%.
            Assert.Equal(new[] { 370, 5, 67, 8 }, parts);
            Assert.Equal(50 + 1234 + 370 + 5 + 8, total);

            // With no shots at all, accuracy counts as 100%, and 1% of 1234 gives a bonus of 12.
            player.ShotsTotalRound = 0;
            player.ShotsHitRound = 0;
            game.CalucualteFinalScore(out parts);
            Assert.Equal(100, parts[2]);
            Assert.Equal(12, parts[3]);
        }

        [Fact]
        public void SaveSurvivesRestart()
        {
            Start();
            GameController game = null;
            Player player = null;
            Scene(() =>
            {
                game = Disabled<GameController>("GameController");
                player = Disabled<Player>("Player");
                StageController stage = Disabled<StageController>("StageController");
                // Two objects, the second marked dead, so their per-object save values can be
                // compared.
                stage.Objects = new[] { Obj("Alive").AddComponent<ShootableObject>(), Obj("Dead").AddComponent<ShootableObject>() };
                stage.Objects[1].Dead = true;
            });
            game.Level = 4;
            game.Paused = true;
            game.TimeShot = true;
            game.Missions = new[] { new Mission(HitObjectEnum.BOTTLE, 2), new Mission(HitObjectEnum.GHOST, 0), new Mission(HitObjectEnum.ZOMBIE, 7) };
            // Several fields are saved under other names: _roundTimeTotal as _roundTotalTime,
            // _totalGameTime as _totalTime and HitInRow as _hitsInRow.
            game.SetField("_levelName", LoadingMenu.LevelNames.Horror).SetField("_roundTimeLeft", 42.5f)
                .SetField("_roundTimeTotal", 105f).SetField("_totalGameTime", 250f).SetField("_rewardVideosWatched", 1);
            // Cleared here so the check can see that _adCanShow follows the ads manager.
            AdsManager.Instance.CanShow = false;
            player.ShotsHitRound = 5;
            player.ShotsTotalRound = 8;
            player.ShotsHitGame = 20;
            player.ShotsTotalGame = 30;
            player.Score = 1500;
            player.ScoreBonus = 60;
            player.Magazine = 3;
            player.Reloading = true;
            player.HitInRow = 2;
            ProgressSaveLoad.Instance.Save();

            // Quit, then Start on the same data folder, so the checks below read the data loaded
            // again from the test's folder.
            Host.Quit();
            Start();
            Assert.True(ProgressSaveLoad.Instance.IsSaved);
            GameData d = ProgressSaveLoad.Instance.Data;
            Assert.Equal((false, true, 4, LoadingMenu.LevelNames.Horror, 42.5f, 105f, 250f, true, 1, false),
                (d._roundEnd, d._isPaused, d._level, d._currentSceneName, d._roundTimeLeft, d._roundTotalTime, d._totalTime, d._timeShot, d._rewardVideosWatched, d._adCanShow));
            Assert.Equal(new[] { (HitObjectEnum.BOTTLE, 2), (HitObjectEnum.GHOST, 0), (HitObjectEnum.ZOMBIE, 7) }, d._missions.Select(m => (m.Target, m.Count)));
            Assert.Equal((5, 8, 20, 30, 1500, 60, 3, true, 2),
                (d._shotsHitRound, d._shotsTotalRound, d._shotsHitGame, d._shotsTotalGame, d._score, d._scoreBonus, d._magazine, d._reloading, d._hitsInRow));
            // The live object saves 0 and the dead one saves -1.
            Assert.Equal(new sbyte[] { 0, -1 }, d.ObjectsLife);
        }

        [Fact]
        public void CorruptSaveIsDropped()
        {
            Start();
            // The flag claims a save, while save.dat is then overwritten with bytes that are no
            // valid save.
            PlayerPrefs.SetInt("GameSaved", 1);
            Host.Quit();
            string file = Path.Combine(Data, "save.dat");
            File.WriteAllBytes(file, new byte[] { 0xDE, 0xAD, 0xBE, 0xEF, 0x00, 0x01, 0x7F, 0xFF });

            Start();
            // Start still reaches the Splash. The bad file is deleted and nothing counts as saved.
            // The flag reads 0 even though a missing key would give the default of 1 passed here.
            Assert.StartsWith("scene Splash", Screen());
            Assert.False(File.Exists(file));
            Assert.False(ProgressSaveLoad.Instance.IsSaved);
            Assert.Equal(0, PlayerPrefs.GetInt("GameSaved", 1));
        }

        [Fact]
        public void OfflineAdsListMapsStoreIdsToPictures()
        {
            Start();
            // One step lets the ads manager fill its private list, which is read here by
            // reflection.
            Engine.Step();
            var ads = (Dictionary<string, List<string>>)typeof(AdsManager)
                .GetField("_offlineAds", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(AdsManager.Instance);
            // list.txt ends in a newline: the empty last line (one field) adds no entry.
            Assert.Equal(new[] { "com.example.farmfrenzy", "com.example.spacedrift", "com.example.blockpuzzle" }, ads.Keys);
            Assert.Equal(new[] { "farm_ad_1", "farm_ad_2" }, ads["com.example.farmfrenzy"]);
            Assert.Equal(new[] { "space_ad_1" }, ads["com.example.spacedrift"]);
            Assert.Equal(new[] { "puzzle_ad_1" }, ads["com.example.blockpuzzle"]);
            // Each picture name must also load as a text asset under Ads/.
            Assert.All(ads.Values.SelectMany(p => p), p => Assert.NotNull(Resources.Load<TextAsset>("Ads/" + p)));
        }

        [Fact]
        public void LocalTopTenIsKeptAcrossStarts()
        {
            Start();
            // Twelve unsorted scores, one of them 0. The two lowest, 45 and 0, fall out, and the
            // other ten are kept in descending order.
            foreach (int score in new[] { 500, 120, 0, 980, 75, 3000, 640, 210, 1500, 45, 800, 330 })
            {
                HighscoresManager.Instance.CheckResultForOffline(score);
            }
            int[] best = { 3000, 1500, 980, 800, 640, 500, 330, 210, 120, 75 };
            Assert.Equal(best, HighscoresManager.Instance._localScores);
            // The same ten are written to LocalHS0 through LocalHS9 and are loaded again after a
            // restart.
            Assert.Equal(best, Enumerable.Range(0, 10).Select(i => PlayerPrefs.GetInt("LocalHS" + i)));

            Host.Quit();
            Start();
            Assert.Equal(best, HighscoresManager.Instance._localScores);
        }

        [Fact]
        public void AchievementProgressAddsOrAssignsAndUnlocksAtGoal()
        {
            Start();
            GUIBehavior gui = Hud();

            Achievement counted = new Achievement { Name = "Counted", LockitID = 0, Goal = 3 };
            // Three calls, the middle one passing false, leave progress at 2 of 3 with no pop-up.
            // The fourth call reaches the goal, unlocks the achievement and shows the pop-up.
            counted.LocalProgress();
            counted.LocalProgress(false);
            counted.LocalProgress();
            Assert.Equal((2, false, false), (counted.Progress, counted.Unlocked, gui.AchivPop.activeSelf));
            counted.LocalProgress();
            Assert.True(counted.Unlocked);
            Assert.True(gui.AchivPop.activeSelf);
            // The pop-up's texts come from LockitID 0, not from Name. Child 1 is the name label
            // and child 0 the description.
            Assert.Equal("Feather Duster", gui.AchivPop.transform.GetChild(1).GetComponent<UILabel>().text);
            Assert.Equal("Shoot 50 chickens", gui.AchivPop.transform.GetChild(0).GetComponent<UILabel>().text);

            Achievement best = new Achievement { Name = "Best", LockitID = 13, Goal = 500 };
            // Bonus progress keeps the latest value as CurrentProgress and the best as Progress:
            // 400 then 300 leaves 300 and 400. The value 700 then passes the goal of 500.
            best.LocalBonusProgress(true, 400);
            best.LocalBonusProgress(true, 300);
            Assert.Equal((300, 400, false), (best.CurrentProgress, best.Progress, best.Unlocked));
            best.LocalBonusProgress(true, 700);
            Assert.True(best.Unlocked);
        }

        [Fact]
        public void AchievementProgressIsKeptAcrossStarts()
        {
            Start();
            // A HUD is built first, as in the test above, where an unlock shows the pop-up.
            Hud();
            AchievementsController.Instance.HandleShootChickens();
            AchievementsController.Instance.HandleShootChickens();
            AchievementsController.Instance.HandleFrankie();

            Host.Quit();
            Start();
            Achievement shot = AchievementsController.Instance.Achievements[0];
            Achievement frankie = AchievementsController.Instance.Achievements[23];
            // After the restart, the shot-chickens progress is 2 with a current progress of 0.
            // Frankie's single event has unlocked achievement 23, and the chicken count is also
            // stored under its PlayerPrefs key.
            Assert.Equal((2, 0, false), (shot.Progress, shot.CurrentProgress, shot.Unlocked));
            Assert.Equal((1, true), (frankie.Progress, frankie.Unlocked));
            Assert.Equal(2, PlayerPrefs.GetInt("ShotChickens50progress"));
        }

        [Fact]
        public void TextsFallBackToEnglishThenToTheKey()
        {
            Start(language: SystemLanguage.German);
            // A German start answers with English "Level" here, and a key that no file has comes
            // back as itself.
            Assert.Equal("Level", LangController.Instance.Get("level"));
            Assert.Equal("no_such_key", LangController.Instance.Get("no_such_key"));

            // A language whose file lacks a key: a folder of texts of the test's own.
            string folder = Resources.Folder;
            try
            {
                // Resources.Folder is static, so the finally block puts it back for later tests.
                // The French file lacks player_default, which falls back to the English file's
                // value.
                Resources.Folder = Path.Combine(Data, "Resources");
                Directory.CreateDirectory(Path.Combine(Resources.Folder, "Lang"));
                File.WriteAllText(Path.Combine(Resources.Folder, "Lang", "English.txt"), "level=Level\nplayer_default=Player\n");
                File.WriteAllText(Path.Combine(Resources.Folder, "Lang", "French.txt"), "level=Niveau\n");
                Start(language: SystemLanguage.French);
                Assert.Equal("Niveau", LangController.Instance.Get("level"));
                Assert.Equal("Player", LangController.Instance.Get("player_default"));
            }
            finally
            {
                Resources.Folder = folder;
            }
        }

        [Theory]
        [InlineData(0f, false)]
        [InlineData(250f, false)]
        [InlineData(401f, true)]
        public void RetinaScalerScalesOnlyHighDpi(float dpi, bool scaled)
        {
            UnityEngine.Screen.dpi = dpi;
            GameObject canvas = Obj("Canvas");
            CanvasScaler scaler = canvas.AddComponent<CanvasScaler>();
            scaler.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            canvas.AddComponent<SRRetinaScaler>();
            Engine.Step();
            // Only above some dpi between 250 and 401 does the scaler switch to constant pixel
            // size at 2x; at 0 and 250 it is left as it was.
            Assert.Equal(scaled ? (CanvasScaler.ScaleMode.ConstantPixelSize, 2f) : (CanvasScaler.ScaleMode.ScaleWithScreenSize, 1f),
                (scaler.uiScaleMode, scaler.scaleFactor));
        }

        [Fact]
        public void UnselectableDropsItsSelection()
        {
            EventSystem events = Obj("EventSystem").AddComponent<EventSystem>();
            GameObject unselectable = Obj("Unselectable");
            unselectable.AddComponent<Unselectable>();
            GameObject plain = Obj("Plain");

            // One step after selection clears the Unselectable object, while a plain object stays
            // selected.
            events.SetSelectedGameObject(unselectable);
            Engine.Step();
            Assert.Null(events.currentSelectedGameObject);

            events.SetSelectedGameObject(plain);
            Engine.Step();
            Assert.Same(plain, events.currentSelectedGameObject);
        }

        [Fact]
        public void SRTextRaisesLayoutDirty()
        {
            SRText text = Obj("Text").AddComponent<SRText>();
            SRText dirty = null;
            text.LayoutDirty += t => dirty = t;
            // The event passes along the text that was marked dirty.
            text.SetLayoutDirty();
            Assert.Same(text, dirty);
        }

        [Fact]
        public void StyleSheetFindsOwnOrParentStyle()
        {
            Style button = new Style(), label = new Style(), own = new Style();
            // Keys and styles are parallel lists, matched by index.
            StyleSheet parent = new StyleSheet()
                .SetField("_keys", new List<string> { "button", "label" }).SetField("_styles", new List<Style> { button, label });
            StyleSheet sheet = new StyleSheet { Parent = parent }
                .SetField("_keys", new List<string> { "label" }).SetField("_styles", new List<Style> { own });

            // The sheet's own label style shadows the parent's. Button is found only through the
            // parent, so with searchParent false it is null, and an unknown key gives null either
            // way.
            Assert.Same(own, sheet.GetStyle("label"));
            Assert.Same(button, sheet.GetStyle("button"));
            Assert.Null(sheet.GetStyle("button", searchParent: false));
            Assert.Null(sheet.GetStyle("slider"));
        }
    }
}
