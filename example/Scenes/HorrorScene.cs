namespace Example
{
    /// <summary>The Horror level: bottles as its bonus targets; ghost, zombie and vampire chickens.</summary>
    public static partial class HorrorScene
    {
        public static void Build()
        {
            Level level = LevelScene.Begin("Horror");
            LevelScene.Bonuses(level, "Bottle", HitObjectEnum.BOTTLE);
            AddPieces(level);
            LevelScene.End(level);
            LevelScene.Chickens(level, "Ghost", HitObjectEnum.GHOST, 5, 250, -1100);
            LevelScene.Chickens(level, "Zombie", HitObjectEnum.ZOMBIE, 10, 200, -850);
            LevelScene.Chickens(level, "Vampire", HitObjectEnum.VAMPIRE, 25, 150, -600);
        }

        /// <summary>
        /// The level's set pieces (JOBS.md 26-47), to be written in HorrorPieces.cs as the other part
        /// of this class: objects under level.World, stateful targets added to level.Targets.
        /// </summary>
        static partial void AddPieces(Level level);
    }
}
