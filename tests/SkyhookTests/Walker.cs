using Skyhook.Isometry;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's dynamic object: counts its updates and can remove itself, or create another
    /// walker on its tile, on one.
    /// </summary>
    public class Walker : IsoObject
    {
        public int Updates;
        public bool RemoveOnUpdate, CreateOnUpdate;

        public override void Update()
        {
            Updates++;
            if (RemoveOnUpdate)
                Remove();
            if (CreateOnUpdate)
                Scene.CreateObjectTile<Walker>(Tile, "walker");
        }
    }
}
