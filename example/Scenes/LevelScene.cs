using System.Collections.Generic;
using Chick;
using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// What a level's set pieces are handed: the world (everything under it is inside the level's
    /// HierarchyBounds, which the camera and the chickens keep to), the player, the main camera, the
    /// HUD, and the stateful targets StageController saves and restores, in this order.
    /// </summary>
    public class Level
    {
        public GameObject World;
        public Player Player;
        public Camera Camera;
        public GUIBehavior Hud;
        public StageController Stage;
        public List<ShootableObject> Targets = new List<ShootableObject>();
    }

    /// <summary>
    /// What the SciFi and Horror levels share. World units are pixels: the level spans x 0..7680 and
    /// y -1400..200, and the camera (orthographic size 540) shows 1920 x 1080 of it.
    /// </summary>
    public static class LevelScene
    {
        public const float Width = 7680, Bottom = -1400, Top = 200, CameraY = -600;

        /// <summary>
        /// The managers, GameController (its Awake sets IsTutorial, which later Awakes read), the
        /// player, StageController (its OnEnable restores the targets before theirs runs), the HUD,
        /// the world with its backdrop and parallax layers, and the camera.
        /// </summary>
        public static Level Begin(string name)
        {
            Managers.Build();
            Obj("GameController").AddComponent<GameController>();
            Level level = new Level { Player = Player(), Stage = Obj("StageController").AddComponent<StageController>() };
            level.Hud = Hud();
            level.World = Obj(name + "World");
            HierarchyBounds bounds = level.World.AddComponent<HierarchyBounds>();
            SpriteRenderer backdrop = Renderer(Obj("Backdrop", level.World, Width / 2, (Bottom + Top) / 2), name + "_backdrop", Width, Top - Bottom, "Background");
            backdrop.gameObject.tag = "Background";
            backdrop.gameObject.AddComponent<BoxCollider2D>().size = backdrop.size;
            level.Camera = Camera(bounds, Width / 2, CameraY, Layer(level.World, name + "Far", 1600, 1), Layer(level.World, name + "Near", 800, 2));
            // The player follows the camera: the black chick rises at the player's x, in view.
            level.Player.transform.parent = level.Camera.transform;
            level.Player.transform.localPosition = Vector3.zero;
            return level;
        }

        /// <summary>Nine bonus targets spread over the level, three of them in the first view.</summary>
        public static void Bonuses(Level level, string name, HitObjectEnum type)
        {
            for (int i = 0; i < 9; i++)
            {
                GameObject go = Obj(name + (i + 1), level.World, 500 + i * 835, -250 - (i % 3) * 300);
                go.AddComponent<BoxCollider2D>().size = Renderer(go, name.ToLower(), 80, 80, "Middleground").size;
                ShootableObject target = go.AddComponent<ShootableObject>().SetField("_type", type);
                target.Points = new[] { 50 };
                level.Targets.Add(target);
            }
        }

        /// <summary>A shootable part under the parent: its placeholder picture on the layer, with a box collider of its size.</summary>
        public static GameObject Prop(string name, GameObject parent, float x, float y, float width, float height, string layer, int order = 0)
        {
            GameObject go = Obj(name, parent, x, y);
            go.AddComponent<BoxCollider2D>().size = Renderer(go, name.ToLower(), width, height, layer, order).size;
            return go;
        }

        /// <summary>The part's target script, with its hit type and points tiers.</summary>
        public static T Target<T>(GameObject go, HitObjectEnum type, params int[] points) where T : ShootableObject
        {
            T target = go.AddComponent<T>().SetField("_type", type);
            target.Points = points;
            return target;
        }

        /// <summary>After the set pieces: StageController saves the targets in this order.</summary>
        public static void End(Level level)
        {
            level.Stage.Objects = level.Targets.ToArray();
        }

        /// <summary>
        /// A spawner of one chicken type running along a 300 high band from y: one a second while
        /// fewer than six live, each spawned just off screen, running across and out of the level.
        /// </summary>
        public static ChickenSpawner Chickens(Level level, string name, HitObjectEnum type, int points, float speed, float y)
        {
            GameObject spawner = Obj(name + "Spawner", null, Width / 2, y);
            GameObject chicken = Inactive(Obj(name, spawner));
            Animate(chicken, "run", "look", "die");
            chicken.AddComponent<BoxCollider2D>().size = Renderer(chicken, name.ToLower(), 120, 120, "Characters").size;
            ChickenSpawn spawn = chicken.AddComponent<ChickenSpawn>().SetField("_type", type);
            spawn.points = points;
            spawn.speed = new Vector2(speed, 0);
            ChickenSpawner chickens = spawner.AddComponent<ChickenSpawner>();
            chickens.spawnObject = chicken;
            chickens.maxSpawns = 6;
            chickens.spawnPeriod = 1;
            chickens.spawnAreaSize = new Vector2(Width, 300);
            chickens.gameBounds = level.World.GetComponent<HierarchyBounds>();
            return chickens;
        }

        /// <summary>The player: the viewfinder, and the puff, sparkle and floating points spawners.</summary>
        public static Player Player()
        {
            GameObject go = Obj("Player");
            Player player = go.AddComponent<Player>();
            GameObject finder = Obj("Viewfinder", go);
            player.MyViewfinder = finder.AddComponent<Viewfinder>();
            player.MyViewfinder.ViewfinderSprite = Renderer(finder, "viewfinder", 100, 100, "Front").sprite;
            player.MyViewfinder.ReloadSprite = Picture("reload");
            player.puffSpawner = Puffs(go, "Puff");
            player.sparkleSpawner = Puffs(go, "Sparkle");
            GameObject texts = Obj("TextSpawner", go);
            Renderer(texts, "text", 1, 1, "Front");
            GameObject text = Inactive(Obj("PointsText", texts));
            text.AddComponent<TextMesh>();
            text.AddComponent<MeshRenderer>();
            text.AddComponent<TextSpawn>();
            Obj("PointsShadow", text);
            player.textSpawner = texts.AddComponent<TextSpawner>();
            player.textSpawner.spawnObject = text;
            return player;
        }

        private static PuffSpawner Puffs(GameObject player, string name)
        {
            GameObject spawner = Obj(name + "Spawner", player);
            GameObject puff = Inactive(Obj(name, spawner));
            Renderer(puff, name.ToLower(), 100, 100, "Front");
            PuffSpawner puffs = spawner.AddComponent<PuffSpawner>();
            puffs.spawnObject = puff;
            puffs.maxSpawns = 5;
            return puffs;
        }

        /// <summary>
        /// The HUD: ammo bar, missions, intro clip, time and score, achievement pop-up, darkness and
        /// flash, pause panel, ad pop-up, the end-of-round panel, and the twelve buttons in the
        /// order GUIBehavior and GUIButtonNames index them.
        /// </summary>
        public static GUIBehavior Hud()
        {
            GameObject hud = Obj("HUD");
            hud.AddComponent<UIPanel>();
            GUIBehavior gui = hud.AddComponent<GUIBehavior>();
            UIButton[] buttons = gui.Buttons = new UIButton[12];
            gui.AmmoBar = Obj("AmmoBar", hud);
            Sprite("AmmoFrame", gui.AmmoBar, "ammo_frame");
            for (int i = 1; i <= 8; i++)
            {
                Sprite("Bullet" + i, gui.AmmoBar, "bullet");
            }
            gui.Mission1 = Mission("Mission1", hud).gameObject;
            gui.Mission2 = Mission("Mission2", hud).gameObject;
            gui.Mission3 = Mission("Mission3", hud).gameObject;

            GameObject clip = Obj("Clip", Obj("ClipPanel", hud));
            gui.Clip = clip;
            clip.AddComponent<Clip>().ClipText = Label("ClipText", clip).gameObject;
            AnimationClip intro = new AnimationClip { length = 2 };
            intro.AddEvent(new AnimationEvent { time = 2, functionName = "DisableClip" });
            clip.AddComponent<Animation>().clip = intro;

            gui.TimeScore = Obj("TimeScore", hud);
            gui.Score = Label("Score", gui.TimeScore, "0");
            gui.Timer = Label("Timer", gui.TimeScore);
            gui.AchivPop = Obj("AchivPop", hud, 0, -625);
            Label("AchivDesc", gui.AchivPop).gameObject.AddComponent<Translator>();
            Label("AchivName", gui.AchivPop).gameObject.AddComponent<Translator>();
            gui.Darkness = Sprite("Darkness", hud, "black");
            gui.Flash = Sprite("Flash", hud, "white");

            buttons[0] = Wire(Button("Pause", hud, "pause"), gui, "OnPauseClick");
            gui.PauseObject = Inactive(Obj("PauseObject", hud));
            gui.PauseObjectLabel = Label("PauseLabel", gui.PauseObject);
            buttons[1] = Wire(Button("Exit", gui.PauseObject, "exit"), gui, "OnExitClick");
            buttons[2] = Wire(Button("Restart", gui.PauseObject, "restart"), gui, "OnRestartClick");
            buttons[3] = Wire(Button("Resume", gui.PauseObject, "resume"), gui, "OnResumeClick");

            gui.AdObject = Inactive(Obj("AdObject", hud));
            gui.AdTimeLabel = Label("AdTimeLabel", gui.AdObject);
            gui.AdDesc = Label("AdDesc", gui.AdObject);
            gui.AdDesc.gameObject.AddComponent<Translator>().Key = "ad_desc";
            gui.AdYesNo = Obj("AdYesNo", gui.AdObject);
            buttons[4] = Wire(Button("AdNo", gui.AdYesNo, "no"), gui, "OnAdHomeClick");
            buttons[5] = Wire(Button("AdYes", gui.AdYesNo, "yes"), gui, "OnAddClick");
            gui.AdConfirm = Inactive(Obj("AdConfirm", gui.AdObject));
            buttons[11] = Wire(Button("AdOk", gui.AdConfirm, "ok"), gui, "OnConfirmClick");

            GameObject end = Inactive(Obj("LevelGameEnd", hud));
            end.AddComponent<AudioSource>();
            EndRoundGameUI ui = gui.LevelGameEnd = end.AddComponent<EndRoundGameUI>();
            ui.EndGameClips = new[] { Clip("count"), Clip("game_over") };
            ui.FadeObject = Sprite("Fade", end, "black").gameObject;
            Held(ui.FadeObject.AddComponent<TweenAlpha>()).from = 0;
            ui.FrameObject = Obj("Frame", end);
            ScaleIn(ui.FrameObject);

            ui.RoundOverObject = Obj("RoundOverObject", ui.FrameObject);
            ui.RoundLabels = Labels(ui.RoundOverObject, "RoundLevel", "RoundLevelBonus", "RoundTime", "RoundTimeBonus", "RoundAccuracy", "RoundAccuracyBonus", "RoundTotal", "RoundScore");
            buttons[6] = Wire(Button("RoundContinue", ui.RoundOverObject, "continue"), ui, "OnContinue");
            buttons[7] = Wire(Button("RoundHome", ui.RoundOverObject, "home"), ui, "OnEndRoundHome");
            ui.EndRoundTween = Stamp(ui.RoundOverObject, "RoundStamp");

            ui.GameOverObject = Obj("GameOverObject", ui.FrameObject);
            ui.OverLabels = Labels(ui.GameOverObject, "GameLevel", "GameTime", "GameAccuracy", "GameScore");
            buttons[8] = Wire(Button("GameHome", ui.GameOverObject, "home"), ui, "OnGameEndHome");
            buttons[9] = Wire(Button("GameLeaderboards", ui.GameOverObject, "leaderboards"), ui, "OnLeaderboards");
            buttons[10] = Wire(Button("GamePlayAgain", ui.GameOverObject, "again"), ui, "OnPlayAgain");
            ui.EndGameTween = Stamp(ui.GameOverObject, "GameOverStamp");
            ui.HighScoreTween = Stamp(ui.GameOverObject, "NewHighScore");
            return gui;
        }

        private static UILabel[] Labels(GameObject parent, params string[] names)
        {
            UILabel[] labels = new UILabel[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                labels[i] = Label(names[i], parent);
            }
            return labels;
        }

        /// <summary>A sprite that scales in when the panel shows it (EnableAndPlay).</summary>
        private static TweenScale Stamp(GameObject parent, string name)
        {
            return ScaleIn(Inactive(Sprite(name, parent, name.ToLower()).gameObject));
        }

        /// <summary>The main camera: one world unit a pixel; a drag pans it within the bounds.</summary>
        public static Camera Camera(HierarchyBounds bounds, float x, float y, params ParallaxBackground[] layers)
        {
            GameObject go = Obj("MainCamera", null, x, y);
            go.tag = "MainCamera";
            Camera camera = go.AddComponent<Camera>();
            camera.orthographicSize = 540;
            go.AddComponent<TouchCamera>();
            ParallaxCamera parallax = go.AddComponent<ParallaxCamera>();
            parallax.bounds = parallax.horizontalBounds = bounds;
            parallax.parallaxBackgrounds = layers;
            return camera;
        }

        /// <summary>A backdrop layer that slides up to maxMove to the right as the camera pans right.</summary>
        private static ParallaxBackground Layer(GameObject world, string name, float maxMove, int order)
        {
            GameObject layer = Obj(name, world);
            Renderer(Obj(name + "Art", layer, (Width - maxMove) / 2, CameraY), name.ToLower(), Width - maxMove, 800, "Background").sortingOrder = order;
            return new ParallaxBackground { background = layer, maxMove = maxMove };
        }
    }
}
