namespace Example
{
    /// <summary>The SciFi level: rolls as its bonus targets; bok, alien and trooper chickens.</summary>
    public static partial class SciFiScene
    {
        public static void Build()
        {
            Level level = LevelScene.Begin("SciFi");
            LevelScene.Bonuses(level, "Roll", HitObjectEnum.ROLL);
            AddPieces(level);
            LevelScene.End(level);
            LevelScene.Chickens(level, "Bok", HitObjectEnum.BOK, 5, 250, -1100);
            LevelScene.Chickens(level, "AlienChick", HitObjectEnum.ALIENCHK, 10, 200, -850);
            LevelScene.Chickens(level, "Trooper", HitObjectEnum.TROOPER, 25, 150, -600);
        }

        /// <summary>
        /// The level's set pieces (JOBS.md 26-47), to be written in SciFiPieces.cs as the other part
        /// of this class: objects under level.World, stateful targets added to level.Targets.
        /// </summary>
        static partial void AddPieces(Level level);
    }
}
