/*
 * Builds the manager objects that the menu and level scenes both start with, one named object per
 * manager, and sets up each one where it is created. Build makes them in a fixed sequence:
 * language, audio, save file, ads, high scores, user, then achievements. The achievements list is
 * generated from the Achievements table, so an entry's position in that table becomes its LockitID
 * and decides whether it counts as incremental. Clips turns a set of names into an ordered clip
 * list for the audio manager.
 */
using System.Collections.Generic;
using Chick;
using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// The managers every scene holds, each on its own object. The first scene's copies live on
    /// (DontDestroyOnLoad); the copies in later scenes remove themselves as the Singleton code intends.
    /// </summary>
    public static class Managers
    {
        /// <summary>
        /// AchievementsController's 40 entries, by the index groups its summary documents: 0-4 shot
        /// chickens, 5-8 in a row, 9-12 actions (rounds in one game), 13-17 score, 18-19 clips (rounds
        /// started), 20-22 all shots, 23-39 single achievements. (GPGConsts name, goal.)
        /// </summary>
        private static readonly (string name, string constName, int goal)[] Achievements =
        {
            ("ShotChickens50", "achievement_noob_start", 50),
            ("ShotChickens250", "achievement_novice", 250),
            ("ShotChickens1000", "achievement_hunter", 1000),
            ("ShotChickens5000", "achievement_predator", 5000),
            ("ShotChickens20000", "achievement_chicken_lord", 20000),
            ("InRow5", "achievement_sharp_eye", 5),
            ("InRow10", "achievement_precision", 10),
            ("InRow20", "achievement_sniper", 20),
            ("InRow40", "achievement_impossibru", 40),
            ("Rounds3", "achievement_causal", 3),
            ("Rounds5", "achievement_capable", 5),
            ("Rounds10", "achievement_hardcore", 10),
            ("Rounds20", "achievement_unstoppable", 20),
            ("Score1000", "achievement_good_game", 1000),
            ("Score5000", "achievement_adept", 5000),
            ("Score10000", "achievement_like_a_boss", 10000),
            ("Score25000", "achievement_score_master", 25000),
            ("Score50000", "achievement_beat_that", 50000),
            ("Clips10", "achievement_addiction", 10),
            ("Clips50", "achievement_long_way_down", 50),
            ("Shots500", "achievement_bang_bang", 500),
            ("Shots2000", "achievement_gatling_gun", 2000),
            ("Shots10000", "achievement_budget_cuts", 10000),
            ("Frankie", "achievement_its_dead", 1),
            ("Dracula", "achievement_garlic_breath", 10),
            ("Exorcist", "achievement_bless_you", 1),
            ("Gems", "achievement_shiny_stones", 1),
            ("R2D2", "achievement_blip_blip", 1),
            ("Mech", "achievement_shooting_mama", 1),
            ("Stargate", "achievement_to_the_stars", 1),
            ("MIB", "achievement_who_flashed_me", 1),
            ("DeepThought", "achievement_deep_thought", 1),
            ("HatTrick", "achievement_luck", 1),
            ("AmmoFinder", "achievement_finder", 1),
            ("Crew", "achievement_no_escape", 1),
            ("Candles", "achievement_pyromania", 1),
            ("Pills", "achievement_pills_here", 1),
            ("Computer", "achievement_green_and_ugly", 1),
            ("Apes", "achievement_monkey_business", 1),
            ("Kitchen", "achievement_clean_up", 1),
        };

        /// <summary>
        /// MenuScene.Build and LevelScene.Begin both call this before creating anything else, so
        /// each scene has all of these objects before its own menus, HUD or level are built.
        /// </summary>
        public static void Build()
        {
            Obj("LangController").AddComponent<LangController>();

            GameObject audio = Obj("AudioController");
            // The audio manager gets three AudioSource components on one object, for music,
            // general sounds and button clicks. Only the music source is set to loop.
            AudioController audioController = audio.AddComponent<AudioController>();
            audioController.MusicSource = audio.AddComponent<AudioSource>();
            audioController.MusicSource.loop = true;
            audioController.SoundsSource = audio.AddComponent<AudioSource>();
            audioController.ButtonSource = audio.AddComponent<AudioSource>();
            audioController.ButtonClip = Clip("button");
            // Each list keeps the order its names are passed in, so a clip's index in MusicClips,
            // CommonClips, SciFiClips or HorrorClips is its place in that call. For example,
            // "shot" is CommonClips[1]. Inserting a name in the middle shifts the index of every
            // clip after it.
            audioController.MusicClips = Clips("menu_music", "horror_music", "scifi_music");
            audioController.CommonClips = Clips("fire", "shot", "glass2", "hit1", "empty", "hit2", "mid", "close", "glass1", "far", "reload", "popup");
            audioController.SciFiClips = Clips("rotate", "magnes", "alarm", "laser", "flash", "explosion");
            audioController.HorrorClips = Clips("blitz", "clock2", "ghul", "smoke", "skeleton", "los", "clock1");

            Obj("ProgressSaveLoad").AddComponent<ProgressSaveLoad>().FileName = "save.dat";

            AdsManager ads = Obj("AdsManager").AddComponent<AdsManager>();
            // These two limits are the only settings given to AdsManager here; every other setting
            // keeps the component's default.
            ads.MaxTurnShow = 3;
            ads.MinTimeBetweenAds = 60;

            Obj("HighscoresManager").AddComponent<HighscoresManager>();
            Obj("UserController").AddComponent<UserController>();

            AchievementsController achievements = Obj("AchievementsController").AddComponent<AchievementsController>();
            // The controller gets a new list, which is filled in table order, so the list index
            // and the table index always match.
            achievements.Achievements = new List<Achievement>();
            for (int i = 0; i < Achievements.Length; i++)
            {
                // LockitID is the table index. Incremental is true only for indices 0 to 22, the
                // counted groups from ShotChickens50 to Shots10000, and false from Frankie at
                // index 23 onward. For example, Clips50 at index 19 gets LockitID 19 and
                // Incremental true. Moving a row changes its ID, and moving it across the 22/23
                // boundary also changes its kind.
                achievements.Achievements.Add(new Achievement
                {
                    Name = Achievements[i].name,
                    GPGConstName = Achievements[i].constName,
                    LockitID = i,
                    Goal = Achievements[i].goal,
                    Incremental = i < 23,
                });
            }
        }

        /// <summary>
        /// Builds one clip per name, in the given order. No names gives an empty list.
        /// </summary>
        private static List<AudioClip> Clips(params string[] names)
        {
            List<AudioClip> clips = new List<AudioClip>();
            foreach (string name in names)
            {
                clips.Add(Clip(name));
            }
            return clips;
        }
    }
}
