/*
 * World object that is updated every scene tick; removing it also queues it out of the scene's
 * update set.
 */
namespace Skyhook.Isometry
{
    public abstract class IsoObject: IsoObjectStatic
    {
        // объекты такого типа обновляются
        public abstract void Update();

        public override void Remove()
        {
            Scene.RemoveObject(this);
            base.Remove();
        }
    }
}
