namespace Example
{
    /// <summary>The Horror level's set pieces (JOBS.md 26-47), one call each.</summary>
    public static partial class HorrorScene
    {
        static partial void AddPieces(Level level)
        {
        }
    }
}
