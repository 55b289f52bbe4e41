using UnityEngine;
using static Example.SceneKit;
using static Example.LevelScene;

namespace Example
{
    /// <summary>
    /// The SciFi level's set pieces (JOBS.md 26-31 and 44). The first view (x 2880..4800) shows the
    /// R2D2 button, R2D2 under its magnet, the camera man's start and the black chick's rise; a drag
    /// of 1000 shows the Stargate, of -1920 the Thinker and its board, of 2880 (the left end) the
    /// power loader, the troll screen and the hole with their buttons. The shootable parts are drawn
    /// on the Foreground layer, behind the running chickens: a tap on a chicken in front hits it.
    /// </summary>
    public static partial class SciFiScene
    {
        static partial void AddPieces(Level level)
        {
            Gate(level);
            Robot(level);
            MibChick(level);
            Spaceship(level);
            DeepThought(level);
            LoaderAndCameraMan(level);
            TrollAndHole(level);
        }

        /// <summary>
        /// 26: the gate at (2785, -750), where StargateFly starts; its four lamps (dark until lit)
        /// clockwise from the top, the water, and the chicken that flies out (inactive until Finish).
        /// </summary>
        static void Gate(Level level)
        {
            GameObject go = Obj("Stargate", level.World, 2785, -750);
            Renderer(go, "stargate", 400, 400, "Middleground");
            Stargate gate = go.AddComponent<Stargate>();
            gate.Water = Renderer(Obj("Water", go), "water", 300, 300, "Middleground", 1);
            gate.Leds = new Led[4];
            float[] x = { 0, 180, 0, -180 }, y = { 180, 0, -180, 0 };
            for (int i = 0; i < 4; i++)
            {
                GameObject lamp = Prop("Led" + i, go, x[i], y[i], 60, 60);
                lamp.GetComponent<SpriteRenderer>().enabled = false;
                gate.Leds[i] = Target<Led>(lamp, HitObjectEnum.OTHERTOTALLY, 0);
                gate.Leds[i].SequenceNumber = i;
            }
            gate.GateChicken = Target<StargateFly>(Inactive(Prop("GateChicken", go, 0, 0, 120, 120)), HitObjectEnum.OTHERCHICKS, 100);
            level.Targets.Add(gate.GateChicken);
        }

        /// <summary>
        /// 27: the R2D2 button's signal makes R2D2 shootable (InvincibleSlot), raises its points tier
        /// (PointsSlot) and brings the magnet, high above it, down onto it (R2D2, a slot). R2D2's slot
        /// comes before its ShootableObject, whose Hit makes it invincible. Not saved: a restored dead
        /// button would signal before Magnet.Start has found R2D2 (GrabR2 would throw).
        /// </summary>
        static void Robot(Level level)
        {
            GameObject robot = Prop("R2D2", level.World, 4350, -1000, 100, 140);
            Animate(robot, "r2d2_idle", "r2d2_rise", "r2d2_die");
            robot.AddComponent<R2D2>();
            robot.AddComponent<InvincibleSlot>().invincible = false;
            robot.AddComponent<PointsSlot>();
            Target<ShootableObject>(robot, HitObjectEnum.OTHERTOTALLY, 0, 100).Invincible = true;
            Renderer(Obj("Magnet", level.World, 4350, -350), "magnet", 100, 100, "Foreground").gameObject.AddComponent<Magnet>();
            SciFiButton(level, "ButtonR2", 3300, -150, SciFiButtonEnum.R2D2, HitObjectEnum.R2BUTTON, robot);
        }

        /// <summary>
        /// 28: the chick in black, under the level, rises every 20 s at the player's x (the player
        /// follows the camera); its idle animation sends Flash and EraseMemory, its die one Die.
        /// </summary>
        static void MibChick(Level level)
        {
            GameObject chick = Prop("BlackChick", level.World, LevelScene.Width / 2, -1240, 120, 160);
            Animate(chick, "black_chick_idle", "black_chick_die");
            level.Targets.Add(Target<BlackChick>(chick, HitObjectEnum.OTHERCHICKS, 100));
        }

        /// <summary>29: the spaceship chicken with its line, one at a time from its own spawner, high up.</summary>
        static void Spaceship(Level level)
        {
            GameObject spawner = Obj("EnterpriceSpawner", null, LevelScene.Width / 2, -200);
            GameObject ship = Inactive(Prop("Enterprice", spawner, 0, 0, 240, 120));
            Animate(ship, "enterprice_fly", "enterprice_die");
            Renderer(Obj("line", ship, 0, -120), "line", 10, 120, "Foreground", 9);
            Enterprice enterprice = ship.AddComponent<Enterprice>().SetField("_type", HitObjectEnum.OTHERCHICKS);
            enterprice.points = 50;
            enterprice.speed = new Vector2(300, 0);
            ChickenSpawner ships = spawner.AddComponent<ChickenSpawner>();
            ships.spawnObject = ship;
            ships.maxSpawns = 1;
            ships.spawnPeriod = 15;
            ships.spawnAreaSize = new Vector2(LevelScene.Width, 200);
            ships.gameBounds = level.World.GetComponent<HierarchyBounds>();
        }

        /// <summary>
        /// 30: the Thinker's push animation ends in OnPushEnd, which changes the board's number; its
        /// points tier follows the board (42, the super number, is tier 1).
        /// </summary>
        static void DeepThought(Level level)
        {
            GameObject go = Prop("Thinker", level.World, 5300, -1000, 120, 160);
            Animate(go, "thinker_idle", "thinker_push", "thinker_die");
            Thinker thinker = Target<Thinker>(go, HitObjectEnum.OTHERTOTALLY, 20, 200);
            thinker.numbers = Obj("Numbers", level.World, 5750, -400);
            Renderer(thinker.numbers, "numbers", 200, 120, "Middleground");
            Numbers numbers = thinker.numbers.AddComponent<Numbers>();
            numbers.numbers = new[] { Picture("number_7"), Picture("number_23"), Picture("number_42"), Picture("number_99") };
            numbers.superNumber = numbers.numbers[2];
            numbers.objects = new ShootableObject[] { thinker };
            level.Targets.Add(thinker);
        }

        /// <summary>
        /// 31: the power loader (its die animation ends in Die) and the camera man, who patrols
        /// x 160..7455 at y -901 from the first view; his die animation sends OnCameraShot, then Die.
        /// </summary>
        static void LoaderAndCameraMan(Level level)
        {
            GameObject loader = Prop("PowerLoader", level.World, 1000, -950, 200, 250);
            Animate(loader, "loader_idle", "loader_die");
            level.Targets.Add(Target<PowerLoader>(loader, HitObjectEnum.OTHERTOTALLY, 100));
            GameObject man = Prop("CameraMan", level.World, 3840, -901, 100, 160);
            Animate(man, "cameraman_walk", "cameraman_die");
            level.Targets.Add(Target<ShootableObject>(man, HitObjectEnum.OTHERTOTALLY, 50));
            man.AddComponent<CameraMan>();
        }

        /// <summary>
        /// 31 and 44: the TROLL button's signal switches on the troll screen (ComponentSlot enables
        /// its Animator, AnimationSlot sets "on"; the animation's event calls HandleAchiv); the HOLE
        /// button's opens the hole (AnimationSlot sets "open") and hides its lid (KillSlot). A dead
        /// button sends its signal again when a saved game is restored.
        /// </summary>
        static void TrollAndHole(Level level)
        {
            GameObject screen = Obj("TrollScreen", level.World, 800, -450);
            Renderer(screen, "troll_screen", 300, 200, "Middleground");
            Animator animator = Animate(screen, "troll_off", "troll_on");
            animator.enabled = false;
            screen.AddComponent<TrollScreen>();
            screen.AddComponent<AnimationSlot>().scenarios = Scenario("on");
            ComponentSlot power = screen.AddComponent<ComponentSlot>();
            power.component = animator;
            power.actionEnable = true;
            level.Targets.Add(SciFiButton(level, "ButtonTroll", 300, -150, SciFiButtonEnum.TROLL, HitObjectEnum.OTHERTOTALLY, screen));

            GameObject hole = Obj("Hole", level.World, 1600, -700);
            Renderer(hole, "hole", 200, 200, "Middleground");
            Animate(hole, "hole_closed", "hole_open");
            hole.AddComponent<AnimationSlot>().scenarios = Scenario("open");
            GameObject lid = Obj("HoleLid", level.World, 1600, -700);
            Renderer(lid, "hole_lid", 200, 200, "Middleground", 1);
            lid.AddComponent<KillSlot>();
            level.Targets.Add(SciFiButton(level, "ButtonHole", 1700, -150, SciFiButtonEnum.HOLE, HitObjectEnum.OTHERTOTALLY, hole, lid));
        }

        /// <summary>A sci-fi button whose HitSignal (first: its Hit runs while the button is still mortal) signals the targets.</summary>
        static ButtonSciFi SciFiButton(Level level, string name, float x, float y, SciFiButtonEnum kind, HitObjectEnum type, params GameObject[] targets)
        {
            GameObject go = Prop(name, level.World, x, y, 60, 60);
            go.AddComponent<HitSignal>().targets = targets;
            ButtonSciFi button = Target<ButtonSciFi>(go, type, 10);
            button.ButtonType = kind;
            return button;
        }

        static AnimationSlotScenario[] Scenario(string flag)
        {
            return new[] { new AnimationSlotScenario { slotValue = 1, actions = new[] { new AnimationSlotParam { name = flag, value = true } } } };
        }

        /// <summary>A shootable part: a sprite behind the running chickens, with a box collider of its size.</summary>
        static GameObject Prop(string name, GameObject parent, float x, float y, float width, float height)
        {
            return LevelScene.Prop(name, parent, x, y, width, height, "Foreground", 10);
        }
    }
}
