using UnityEngine;
using static Example.SceneKit;

namespace Example
{
    /// <summary>
    /// The Horror level's set pieces 38-43 (JOBS.md), on the level's right at x 4900..7680 and
    /// y -80..-330, above the chickens' bands: a drag of -1200 shows the clock, the shower and the
    /// saw; one of -2900 shows the saw, the vampire, Freddy, the graves and the dodgers.
    /// </summary>
    public static class HorrorMotel
    {
        /// <summary>38: the clock hand: two hits turn it, the third stops it at tier 2 (no animator).</summary>
        public static void Clock(Level level)
        {
            Target<ClockHand>(level, "ClockHand", 4950, -200, 30, 200, "Foreground", HitObjectEnum.OTHERTOTALLY, null, 10, 20, 100);
        }

        /// <summary>
        /// 39: the shower chicken (a first hit knocks its duck away for tier 1, the next kills at
        /// tier 0) and the killer (tier 1 for a hit on the banana while it stabs, else tier 0).
        /// </summary>
        public static void Shower(Level level)
        {
            Target<ShowerChicken>(level, "ShowerChicken", 5150, -200, 140, 200, "Characters", HitObjectEnum.OTHERCHICKS,
                new[] { "shower_chicken_idle", "shower_chicken_idle2", "shower_chicken_die" }, 50, 20);
            Target<ShowerKiller>(level, "ShowerKiller", 5340, -200, 140, 220, "Characters", HitObjectEnum.OTHERCHICKS,
                new[] { "shower_killer_idle", "shower_killer_banana_stab", "shower_killer_idle2", "shower_killer_die" }, 50, 100);
        }

        /// <summary>40: the saw chicken (ketchup at tier 0, then the kill at tier 1) and the lame one (tier 1 once the saw chicken is dead).</summary>
        public static void Saw(Level level)
        {
            SawChicken saw = Target<SawChicken>(level, "SawChicken", 5700, -200, 140, 160, "Characters", HitObjectEnum.OTHERCHICKS,
                new[] { "saw_chicken_idle", "saw_chicken_ketchup", "saw_chicken_die" }, 20, 60);
            Target<SawChickenLame>(level, "SawChickenLame", 5860, -230, 120, 120, "Characters", HitObjectEnum.OTHERCHICKS,
                new[] { "saw_chicken_lame_idle", "saw_chicken_lame_die" }, 20, 50).MainChicken = saw;
        }

        /// <summary>
        /// 41: the vampire's back and front either side of the mirror with the chickens in it: a back
        /// hit while the mirror is whole kills the front at once, after it the front scores tier 1.
        /// </summary>
        public static void Vampire(Level level)
        {
            VampireBack back = Target<VampireBack>(level, "VampireBack", 6080, -200, 140, 220, "Characters", HitObjectEnum.VAMPIRE,
                new[] { "vampire_back_idle", "vampire_back_die" }, 25);
            back.Mirror = Target<MirrorChickens>(level, "MirrorChickens", 6300, -180, 200, 240, "Middleground", HitObjectEnum.GLASS, null, 30).gameObject;
            back.VampireFront = Target<VampireFront>(level, "VampireFront", 6520, -200, 140, 220, "Characters", HitObjectEnum.VAMPIRE,
                new[] { "vampire_front_idle", "vampire_front_mirror", "vampire_front_die" }, 25, 75).gameObject;
        }

        /// <summary>42: Freddy: three hits on his paper (while he shows it) kill him at tier 1; any other hit at tier 0.</summary>
        public static void Freddy(Level level)
        {
            Target<Freddy>(level, "Freddy", 6760, -200, 160, 240, "Characters", HitObjectEnum.OTHERCHICKS,
                new[] { "freddy_idle", "freddy_showing_paper", "freddy_showing_paper reverse", "freddy_die" }, 20, 150);
        }

        /// <summary>
        /// 43: three graves, each with a hat-trick chick over it (the three linked to each other), and
        /// two dodgers that dodge while invincible, until an animation event makes them shootable.
        /// </summary>
        public static void Graveyard(Level level)
        {
            HatTrickChick[] chicks = new HatTrickChick[3];
            for (int i = 0; i < 3; i++)
            {
                Target<Grave>(level, "Grave" + (i + 1), 6960 + i * 180, -280, 120, 100, "Middleground", HitObjectEnum.GRAVE, null, 30);
                chicks[i] = Target<HatTrickChick>(level, "HatTrickChick" + (i + 1), 6960 + i * 180, -150, 80, 100, "Characters", HitObjectEnum.OTHERCHICKS,
                    new[] { "hat_trick_chick_idle", "hat_trick_chick_hide", "hat_trick_chick_die" }, 40);
            }
            for (int i = 0; i < 3; i++)
            {
                chicks[i].OtherChick1 = chicks[(i + 1) % 3];
                chicks[i].OtherChick2 = chicks[(i + 2) % 3];
            }
            for (int i = 0; i < 2; i++)
            {
                Target<DodgeShootableObject>(level, "Dodger" + (i + 1), 7490 + i * 120, -200, 100, 160, "Characters", HitObjectEnum.OTHERCHICKS,
                    new[] { "dodger_idle", "dodger_dodge", "dodger_die" }, 60).Invincible = true;
            }
        }

        /// <summary>A stateful target under the world: its picture, collider, animator (given states), type and points.</summary>
        private static T Target<T>(Level level, string name, float x, float y, float width, float height, string layer, HitObjectEnum type,
            string[] states, params int[] points) where T : ShootableObject
        {
            GameObject go = LevelScene.Prop(name, level.World, x, y, width, height, layer);
            if (states != null)
            {
                Animate(go, states);
            }
            T target = LevelScene.Target<T>(go, type, points);
            level.Targets.Add(target);
            return target;
        }
    }
}
