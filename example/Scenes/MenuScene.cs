/*
 * Builds the whole menu scene in code. It starts with the shared managers, then makes the main
 * menu with its buttons and save pop-up, then each screen the menu switches to. Each screen is a
 * separate root object that starts inactive and has its own menu script, a MainMenu back reference
 * and a wired home button. Screens are linked to each other as they are created. MainMenu's own
 * references to them are assigned only at the end, once every screen object exists. The image ad
 * is built last and is also inactive.
 */
using System.Collections.Generic;
using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// The menu: the managers, the main menu and the screens it switches to (each its own object,
    /// inactive until opened), and the offline ad on top.
    /// </summary>
    public static class MenuScene
    {
        /// <summary>
        /// The same credits text is shown twice, in Text1 and Text2, so changing it here changes
        /// both copies.
        /// </summary>
        private const string Credits = "Chicken Shooting Gallery\nGame design, code, art and sound: the gallery team\nThanks for playing!";

        public static void Build()
        {
            // Must come before the menu objects so the managers exist in the scene before any menu
            // component is added.
            Managers.Build();

            GameObject mainObject = Obj("MainMenu");
            MainMenu main = mainObject.AddComponent<MainMenu>();
            main.Logo = Sprite("Logo", mainObject, "Logo").gameObject;
            main.LogoLocalizedPart = Sprite("LogoLocalizedPart", main.Logo);
            main.Spotlights = Sprite("Spotlights", mainObject, "Spotlights").gameObject;
            // Wire connects each button to the named handler on the given script and returns the
            // button, so a single line both wires the button and stores it in a field.
            main.ContinueButton = Wire(Button("ContinueButton", mainObject, "ButtonContinue"), main, "OnContinueClick");
            main.PlayButton = Wire(Button("PlayButton", mainObject, "ButtonPlay"), main, "OnPlayClick");
            main.HelpButton = Wire(Button("HelpButton", mainObject, "ButtonHelp"), main, "OnHelpClick");
            main.OptionsButton = Wire(Button("OptionsButton", mainObject, "ButtonOptions"), main, "OnOptionsClick");
            // Speaker and Note are the only main-menu buttons created without a sprite name.
            main.SpeakerButton = Wire(Button("SpeakerButton", mainObject), main, "OnSpeakerClick");
            main.NoteButton = Wire(Button("NoteButton", mainObject), main, "OnNoteClick");
            main.InfoButton = Wire(Button("InfoButton", mainObject, "ButtonInfo"), main, "OnInfoClick");
            // These three buttons are wired first and then made inactive, so their handlers are
            // already connected if something later activates them.
            Inactive(main.SpeakerButton.gameObject);
            Inactive(main.NoteButton.gameObject);
            Inactive(main.InfoButton.gameObject);
            main.AchievementsButton = Wire(Button("AchievementsButton", mainObject, "ButtonAchievements"), main, "OnAchievementsClick");
            main.LeaderboardsButton = Wire(Button("LeaderboardsButton", mainObject, "ButtonLeaderboards"), main, "OnLeaderboardsClick");
            main.PiratesButton = Wire(Button("PiratesButton", mainObject, "ButtonMoreGames"), main, "OnMoreClick");
            // The save pop-up starts inactive. Its window tweens in over 0.3 s, and its Yes and No
            // buttons call handlers on MainMenu.
            main.SavePopUp = Inactive(Obj("SavePopUp", mainObject));
            GameObject popUpWindow = Obj("PopUpWindow", main.SavePopUp);
            ScaleIn(popUpWindow).duration = 0.3f;
            main.YesButton = Wire(Button("YesButton", popUpWindow, "ButtonYes"), main, "OnYesClick");
            main.NoButton = Wire(Button("NoButton", popUpWindow, "ButtonNo"), main, "OnNoClick");

            // The level picker: the tapes slide in to where they stand here.
            GameObject levelSelectObject = Inactive(Obj("LevelSelectMenu"));
            LevelSelectMenu levelSelect = levelSelectObject.AddComponent<LevelSelectMenu>();
            // The level picker keeps the main menu object as its way back, like the other screens
            // below.
            levelSelect.MainMenu = mainObject;
            levelSelect.Lvl1All = Obj("Lvl1All", levelSelectObject, 0, 250);
            Wire(Button("Lvl1Button", levelSelect.Lvl1All, "TapeSciFi"), levelSelect, "OnLvl1Click");
            levelSelect.Lvl2All = Obj("Lvl2All", levelSelectObject, 0, -250);
            Wire(Button("Lvl2Button", levelSelect.Lvl2All, "TapeHorror"), levelSelect, "OnLvl2Click");
            levelSelect.HomeButton = Wire(Button("HomeButton", levelSelectObject, "ButtonHome"), levelSelect, "OnHomeClick");

            // The loading screen: the missions panel is Mission1's parent, the score panel Score's grandparent.
            GameObject loadingObject = Inactive(Obj("LoadingMenu"));
            LoadingMenu loading = loadingObject.AddComponent<LoadingMenu>();
            loading.DarkBackground = Obj("DarkBackground", loadingObject);
            loading.DarkBackground.AddComponent<UI2DSprite>();
            loading.ProgressBar = Sprite("ProgressBar", loadingObject, "ProgressBar").gameObject;
            loading.TipTrans = Label("TipLabel", loadingObject).gameObject;
            GameObject missions = Obj("Missions", loadingObject);
            ScaleIn(missions).duration = 0.3f;
            loading.Mission1 = Mission("Mission1", missions);
            loading.Mission2 = Mission("Mission2", missions);
            loading.Mission3 = Mission("Mission3", missions);
            GameObject scorePanel = Obj("ScorePanel", loadingObject);
            ScaleIn(scorePanel).duration = 0.3f;
            loading.Score = Label("Score", Obj("ScoreFrame", scorePanel));
            loading.LevelLabel = Label("LevelLabel", loadingObject);
            // This link is made only here because the loading screen object does not exist until
            // the lines above. The level picker therefore needs it to be assigned after the
            // loading screen is built.
            levelSelect.Loading = loadingObject;

            // Achievements: a row per AchievementsController entry (Managers holds 40).
            GameObject achievementsObject = Inactive(Obj("AchievementsMenu"));
            AchievementsMenu achievements = achievementsObject.AddComponent<AchievementsMenu>();
            achievements.MainMenu = mainObject;
            achievements.Scroll = Obj("Scroll", achievementsObject);
            achievements.AchivsSlots = new List<AchievementSlotMenu>();
            // The count of 40 matches the Managers table. The rows are 150 units apart going down
            // from 0, so the last row, Achievement39, sits at y -5850. Changing the number of
            // achievements means changing this count too.
            for (int i = 0; i < 40; i++)
            {
                // Each row gets a background sprite, Translator-driven name and description
                // labels, and a progress sprite. The row is added to AchivsSlots in index order,
                // so slot i lines up with achievement i.
                AchievementSlotMenu slot = Obj("Achievement" + i, achievements.Scroll, 0, -150 * i).AddComponent<AchievementSlotMenu>();
                slot.Background = Sprite("Background", slot.gameObject, "AchievementBG");
                slot.Name = Label("Name", slot.gameObject).gameObject.AddComponent<Translator>();
                slot.Description = Label("Description", slot.gameObject).gameObject.AddComponent<Translator>();
                slot.Progress = Sprite("Progress", slot.gameObject, "AchievementProgress");
                achievements.AchivsSlots.Add(slot);
            }
            achievements.HomeButton = Wire(Button("HomeButton", achievementsObject, "ButtonHome"), achievements, "OnHomeClick");
            achievements.AchievementsButton = Wire(Button("AchievementsButton", achievementsObject, "ButtonGooglePlay"), achievements, "OnAchievementsClick");

            // Leaderboards: a pool of ten rows in the grid, and the row prefab that more rows are copied from.
            GameObject leaderboardsObject = Inactive(Obj("LeaderboardsMenu"));
            LeaderboardsMenu leaderboards = leaderboardsObject.AddComponent<LeaderboardsMenu>();
            leaderboards.MainMenu = mainObject;
            leaderboards.Scroll = Obj("Scroll", leaderboardsObject);
            // The Scroll object is both a UIGrid and a UIScrollView, and the ten pooled rows are
            // placed under it.
            leaderboards.Scroll.AddComponent<UIGrid>();
            leaderboards.Scroll.AddComponent<UIScrollView>();
            for (int i = 0; i < 10; i++)
            {
                Row(leaderboards.Scroll);
            }
            // This extra row sits outside Scroll and starts inactive. It is the HighscoreSocket
            // template, separate from the ten rows in the grid.
            leaderboards.HighscoreSocket = Inactive(Row(leaderboardsObject));
            leaderboards.LoadingObject = Sprite("LoadingObject", leaderboardsObject, "Loading").gameObject;
            leaderboards.HomeButton = Wire(Button("HomeButton", leaderboardsObject, "ButtonHome"), leaderboards, "OnHomeClick");
            leaderboards.GLeaderboardsButton = Wire(Button("GLeaderboardsButton", leaderboardsObject, "ButtonGooglePlay"), leaderboards, "OnGLeaderboardsClick");
            leaderboards.LocalButton = Wire(Button("LocalButton", leaderboardsObject), leaderboards, "OnLocalClick");
            leaderboards.OnlineButton = Wire(Button("OnlineButton", leaderboardsObject), leaderboards, "OnOnlineClick");
            leaderboards.NoScoresLabel = Label("NoScoresLabel", leaderboardsObject, "No scores yet");

            // Credits: two copies of the text, one a text and a panel height below the other.
            GameObject informationObject = Inactive(Obj("InformationMenu"));
            InformationMenu information = informationObject.AddComponent<InformationMenu>();
            information.MainMenu = mainObject;
            GameObject creditsPanel = Obj("CreditsPanel", informationObject);
            // The panel is 700 high and each label is 600 high, and 600 + 700 = 1300 gives Text2's
            // offset of -1300. Changing either height means changing that offset as well.
            creditsPanel.AddComponent<UIPanel>().height = 700;
            UILabel text1 = Label("Text1", creditsPanel, Credits);
            UILabel text2 = Label("Text2", creditsPanel, Credits, 0, -1300);
            text1.height = text2.height = 600;
            information.Text1 = text1.gameObject;
            information.Text2 = text2.gameObject;
            information.HomeButton = Wire(Button("HomeButton", informationObject, "ButtonHome"), information, "OnHomeClick");

            // Named by MainMenu; nothing opens it.
            GameObject gameOverObject = Inactive(Obj("GameOverMenu"));
            GameOverMenu gameOver = gameOverObject.AddComponent<GameOverMenu>();
            gameOver.MainObject = mainObject;
            gameOver.LeaderboardsObject = leaderboardsObject;
            gameOver.LevelSelectObject = levelSelectObject;
            gameOver.Texts = Obj("Texts", gameOverObject);
            gameOver.CurrentScore = Label("CurrentScore", gameOver.Texts);
            gameOver.HighScore = Label("HighScore", gameOver.Texts);
            gameOver.NewHighscore = Obj("NewHighscore", gameOverObject);
            gameOver.NewRecordScore = Label("NewRecordScore", gameOver.NewHighscore);
            gameOver.PlayButton = Wire(Button("PlayButton", gameOverObject, "ButtonPlay"), gameOver, "OnPlayClick");
            gameOver.LeaderboardsButton = Wire(Button("LeaderboardsButton", gameOverObject, "ButtonLeaderboards"), gameOver, "OnLeaderboardsClick");
            gameOver.HomeButton = Wire(Button("HomeButton", gameOverObject, "ButtonHome"), gameOver, "OnHomeClick");

            // The bundled image ad: a tap on the picture opens its store page.
            GameObject adObject = Inactive(Obj("OfflineAd"));
            OfflineAd ad = adObject.AddComponent<OfflineAd>();
            // The ad object itself scales in over 0.3 s. The picture and the close button are its
            // children.
            ScaleIn(adObject).duration = 0.3f;
            ad.AdPlace = Obj("AdPlace", adObject).AddComponent<UI2DSprite>();
            // The picture gets its own UIButton instead of using the Button helper, so tapping the
            // image calls AddClicked directly.
            Wire(ad.AdPlace.gameObject.AddComponent<UIButton>(), ad, "AddClicked");
            // The close button's UISprite component is stored, not the UIButton that Wire returns.
            ad.CloseButton = Wire(Button("CloseButton", adObject, "ButtonClose"), ad, "Close").GetComponent<UISprite>();

            // MainMenu's screen fields are all set here, after the loop and the builders above,
            // because every target object is created after MainMenu itself.
            main.LevelSelectObject = levelSelectObject;
            main.LoadingObject = loadingObject;
            main.AchievementsObject = achievementsObject;
            main.LeaderboardsObject = leaderboardsObject;
            main.InformationsObject = informationObject;
            main.GameOverObject = gameOverObject;
            main.OfflineAdObject = ad;
        }

        /// <summary>
        /// Returns the row's GameObject so callers can keep it in the pool or make it inactive as
        /// the template.
        /// </summary>
        private static GameObject Row(GameObject parent)
        {
            // Every row, including the ten pooled ones and the template, is named HighscoreSocket
            // and has its own name and score labels.
            LeaderboardSlotMenu row = Obj("HighscoreSocket", parent).AddComponent<LeaderboardSlotMenu>();
            row.NameLabel = Label("NameLabel", row.gameObject);
            row.ScoreLabel = Label("ScoreLabel", row.gameObject);
            return row.gameObject;
        }
    }
}
