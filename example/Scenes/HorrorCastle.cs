using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// The Horror level's set pieces 32-37 (JOBS.md), on the level's left at x 300..3800: Scream and
    /// the phone lady (x 450..800), the garlic over Dracula (1150), the lightning switch, the lightning
    /// and Frankenstein walking x 1700..2400, the exorcist (2600..3200), the candles (3350..3550) and
    /// the skeleton on ropes with its button (3300..3740). The first view (x 2880..4800) shows the
    /// candles and the skeleton; a drag of 940 shows the exorcist, 1790 Frankenstein, 2690 Dracula,
    /// 9000 Scream. The shootable parts share the chickens' Characters layer: a tap on a part's
    /// centre hits the part.
    /// </summary>
    public static class HorrorCastle
    {
        /// <summary>
        /// 32: a hit on the garlic drops its clove (GarlicOne, its child) 891 down onto Dracula, which
        /// makes him mortal while he looks up (dracula_look); his die animation ends in Die.
        /// </summary>
        public static void GarlicAndDracula(Level level)
        {
            Dracula dracula = Chick<Dracula>(level, "Dracula", 1150, -1050, 200, 300, new[] { 100 }, "dracula_idle", "dracula_look", "dracula_die");
            Garlic garlic = Part<Garlic>(level, "Garlic", 1150, -150, 80, 120);
            garlic.Invincible = true;
            garlic.Dracula = dracula.gameObject;
            garlic.GarlicOne = Art(Obj("GarlicOne", garlic.gameObject), 40, 40).gameObject;
        }

        /// <summary>
        /// 33: the switch (always invincible; its sprite flips) fires the lightning over Frankenstein's
        /// walk and shocks him mortal; the lightning's animation ends in Reset, which re-arms the switch.
        /// </summary>
        public static void FrankensteinAndLightning(Level level)
        {
            Frankenstein frankie = Chick<Frankenstein>(level, "Frankenstein", 1700, -1070, 180, 300, new[] { 100 }, "frankie_walk", "frankie_shock", "frankie_die");
            frankie.Invincible = true;
            GameObject sky = Obj("Lightning", level.World, 2050, -450);
            Art(sky, 700, 500).sortingLayerName = "Middleground";
            Animate(sky, "lightning_idle", "lightning_strike");
            Lightning lightning = sky.AddComponent<Lightning>();
            LightningSwitch toggle = Part<LightningSwitch>(level, "LightningSwitch", 1500, -700, 60, 100);
            toggle.Invincible = true;
            toggle.RightState = Picture("lightningswitch_right", 60, 100);
            toggle.Lightning = sky;
            toggle.Frankie = frankie.gameObject;
            lightning.LightningSwitch = toggle.gameObject;
        }

        /// <summary>
        /// 34: the priest and the possessed (whose throwing animation sends Change to the ball between
        /// them), the possessed's head with the puke over it, and three candles chained by PrevCandle:
        /// shot in order, then the head, they make the possessed puke.
        /// </summary>
        public static void Exorcist(Level level)
        {
            GameObject ball = Obj("Ball", level.World, 2830, -850);
            Art(ball, 40, 40);
            Animate(ball, "ball_t1", "ball_t2", "ball_hit");
            Priest priest = Chick<Priest>(level, "Priest", 2650, -1000, 160, 300, new[] { 50, 20 }, "priest_idle", "priest_cross_shot", "priest_win", "priest_die");
            Besess besess = Chick<Besess>(level, "Besess", 3000, -1000, 200, 200, new[] { 50, 25, 200 }, "besess_throw", "besess_win", "besess_puke", "besess_die");
            priest.Besess = besess.gameObject;
            priest.Ball = besess.Ball = ball;
            besess.Priest = priest.gameObject;
            GameObject puke = Obj("Puke", level.World, 3000, -700);
            Art(puke, 100, 100);
            Animate(puke, "puke_idle", "puke_die");
            CandleOff candle = null;
            float[] xs = { 2600, 2800, 3200 };
            for (int i = 0; i < 3; i++)
            {
                CandleOff next = Part<CandleOff>(level, "CandleOff" + (i + 1), xs[i], -650, 40, 100, 10);
                next.PrevCandle = candle != null ? candle.gameObject : null;
                level.Targets.Add(candle = next);
            }
            Head head = Part<Head>(level, "Head", 3000, -850, 100, 100);
            head.PukeSprite = Picture("head_puke");
            head.PrevCandle = candle.gameObject;
            head.Besess = besess.gameObject;
            head.Priest = priest.gameObject;
            head.Puke = puke;
        }

        /// <summary>35: three candles, each knowing all three: the last one shot scores a tier up.</summary>
        public static void Candles(Level level)
        {
            CandleOn[] candles = new CandleOn[3];
            for (int i = 0; i < 3; i++)
            {
                level.Targets.Add(candles[i] = Part<CandleOn>(level, "CandleOn" + (i + 1), 3350 + i * 100, -400, 40, 100, 10, 100));
                candles[i].OtherCandles = candles;
            }
        }

        /// <summary>
        /// 36: the skeleton hangs on two ropes from the top; each of the button's two hits lowers it to
        /// y -840, where it dances a while before it climbs back; shot after the last one, it dies a
        /// tier up. Its dance ends in Reset, its die animation in Die.
        /// </summary>
        public static void SkeletonOnRopes(Level level)
        {
            Button button = Part<Button>(level, "SkeletonButton", 3300, -150, 60, 60);
            level.Targets.Add(button);
            Skeleton skeleton = Part<Skeleton>(level, "Skeleton", 3700, -200, 150, 250, 20, 100);
            Animate(skeleton.gameObject, "skeleton_hang", "skeleton_dance", "skeleton_die");
            level.Targets.Add(skeleton);
            skeleton.Button = button;
            button.Skeleton = skeleton.gameObject;
            button.Ropes = new[] { Rope(level, "Rope1", 3660), Rope(level, "Rope2", 3740) };
        }

        /// <summary>
        /// 37: Scream with its phone (two phone hits in scream_idle2 or scream_phone score tier 1; its
        /// phone animation sends Calling, the phone-shot one Reset, the grandma-phone-shot one Finish)
        /// and the lady, whose phone shot in scream_chick_phone makes Scream finish.
        /// </summary>
        public static void ScreamAndPhoneLady(Level level)
        {
            Scream scream = Chick<Scream>(level, "Scream", 450, -950, 160, 280, new[] { 50, 20, 150 },
                "scream_idle", "scream_idle2", "scream_phone", "scream_phone_shot", "scream_grandma_phone_shot", "scream_die");
            ScreamLady lady = Chick<ScreamLady>(level, "ScreamLady", 800, -950, 140, 260, new[] { 50 },
                "scream_chick_idle", "scream_chick_phone", "scream_chick_phone_shot", "scream_chick_die");
            scream.ScreamLady = lady.gameObject;
            lady.Scream = scream.gameObject;
        }

        private static GameObject Rope(Level level, string name, float x)
        {
            GameObject rope = Obj(name, level.World, x, 0);
            Art(rope, 10, 400).sortingLayerName = "Middleground";
            return rope;
        }

        /// <summary>A chicken character: a stateful part with its Animator (it starts in the first state).</summary>
        private static T Chick<T>(Level level, string name, float x, float y, float width, float height, int[] points, params string[] states) where T : ShootableObject
        {
            T chick = Part<T>(level, name, x, y, width, height, points).SetField("_type", HitObjectEnum.OTHERCHICKS);
            Animate(chick.gameObject, states);
            level.Targets.Add(chick);
            return chick;
        }

        /// <summary>A shootable part under the world: its picture, collider and points.</summary>
        private static T Part<T>(Level level, string name, float x, float y, float width, float height, params int[] points) where T : ShootableObject
        {
            return LevelScene.Target<T>(LevelScene.Prop(name, level.World, x, y, width, height, "Characters"), HitObjectEnum.OTHERTOTALLY, points);
        }

        private static SpriteRenderer Art(GameObject go, float width, float height)
        {
            return Renderer(go, go.name.ToLower(), width, height, "Characters");
        }
    }
}
