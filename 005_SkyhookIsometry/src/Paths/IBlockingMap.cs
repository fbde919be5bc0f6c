namespace Skyhook.Isometry.Paths
{
    /// <summary>
    /// Grid that the path finder reads for blocked tiles and the list of blocked points.
    /// </summary>
    internal interface IBlockingMap
    {
        BlockedPoint FirstBlockedPoint { get; } 

        void Block(int x, int y);       // заблокировать тайл
        void Unblock(int x, int y);     // разблокировать тайл
        bool IsBlocked(int x, int y);   // определить заблокирован ли тайл

        int Width { get; }              // длина мира
        int Height { get; }             // высота мира
    }
}
