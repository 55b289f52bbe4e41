namespace Example
{
    /// <summary>The Horror level's set pieces (JOBS.md 26-47), one call each.</summary>
    public static partial class HorrorScene
    {
        /// <summary>
        /// Partial method: were this body absent, the compiler would drop every call to AddPieces.
        /// </summary>
        static partial void AddPieces(Level level)
        {
            LevelExtras.HudLayout(level);
            LevelExtras.Viewport(level);
            LevelExtras.Searchlight(level);
            HorrorMotel.Clock(level);
            HorrorMotel.Shower(level);
            HorrorMotel.Saw(level);
            HorrorMotel.Vampire(level);
            HorrorMotel.Freddy(level);
            HorrorMotel.Graveyard(level);
            HorrorCastle.GarlicAndDracula(level);
            HorrorCastle.FrankensteinAndLightning(level);
            HorrorCastle.Exorcist(level);
            HorrorCastle.Candles(level);
            HorrorCastle.SkeletonOnRopes(level);
            HorrorCastle.ScreamAndPhoneLady(level);
        }
    }
}
