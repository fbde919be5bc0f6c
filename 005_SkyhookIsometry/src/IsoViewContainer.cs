/*
 * Relays an object's put and remove events to a list of views that a subclass fills in its
 * ConnectToObject hook, and gives every view the object's screen position.
 */
using System.Collections.Generic;

namespace Skyhook.Isometry
{
    public abstract class IsoViewContainer
    {
        private IsoScreenPosition Position;
        protected List<IsoView> Views { get; private set; }

        public IsoViewContainer()
        {
            Views = new List<IsoView>();
        }

        protected abstract void ConnectToObject(IsoObjectStatic obj);

        internal void ConnectToObject(IsoObjectStatic obj, IsoScreenPosition position)
        {
            Position = position;

            // The handlers ignore the point they receive; views read the screen position instead,
            // which subscribed to the object earlier and so is already updated when these handlers
            // run.
            obj.OnInitialPut += InitialPut;
            obj.OnPut += Put;
            obj.OnRemove += Remove;
            ConnectToObject(obj);

            // Views added in the hook get the screen position too.
            foreach (var view in Views)
            {
                view.ConnectToPosition(Position);
            }
        }

        private void InitialPut(System.Drawing.Point position)
        {
            foreach (var view in Views)
            {
                view.OnInitialPut();
            }
        }

        private void Put(System.Drawing.Point position)
        {
            foreach (var view in Views)
            {
                view.OnPut();
            }
        }

        private void Remove(IsoObjectStatic obj)
        {
            foreach (IsoView view in Views)
            {
                view.OnRemove();
            }
        }
    }
}
