using Skyhook.Isometry;

namespace Skyhook.Tests
{
    /// <summary>
    /// A game's dynamic object: counts its updates and can remove itself on one.
    /// </summary>
    public class Walker : IsoObject
    {
        public int Updates;
        public bool RemoveOnUpdate;

        public override void Update()
        {
            Updates++;
            if (RemoveOnUpdate)
                Remove();
        }
    }
}
