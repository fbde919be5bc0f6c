/*
 * Base for the client-side handles of display objects: it keeps a local copy of uid, position,
 * layer, visibility and depth, and turns state changes into commands on the display operator
 * tagged with the subclass's command type. Subclasses set Type in their constructor and call
 * Initialize when a pooled instance is handed out. Delete does not talk to the operator; it raises
 * OnDelete so the factory that created the proxy performs the removal.
 */
using System.Drawing;
using Skyhook.Graphics.Core;
using Skyhook.Graphics.Core.Commands;

namespace Skyhook.Graphics.Proxies
{
    internal abstract class ObjectProxy : IObject
    {
        private Point _Position = Point.Empty;
        private float _Depth;

        public ObjectProxy()
        {
            Type = DisplayCommandTypes.Unknown;
        }

        /// <summary>
        /// Resets every shared field, so a reused instance starts hidden at depth 0, layer 0 and
        /// the empty point until the subclass sets its own values.
        /// </summary>
        protected void Initialize(int uid, DisplayOperator op)
        {
            UID = uid;
            Operator = op;
            IsVisible = false;
            _Depth = 0;
            _Position = Point.Empty;
            Layer = 0;
        }

        /// <summary>
        /// The command is sent before the local position is updated.
        /// </summary>
        public virtual void Put(Point position)
        {
            Operator.Put(UID, Type, position);
            Position = position;
        }

        public Point Position
        {
            get { return _Position; }
            protected set { _Position = value; }
        }

        /// <summary>
        /// Show and Hide send a command only on an actual change of visibility, so repeated calls
        /// are cheap.
        /// </summary>
        public void Show()
        {
            if (IsVisible) return;
            Operator.Show(UID, Type);
            IsVisible = true;
        }

        public void Hide()
        {
            if (!IsVisible) return;
            Operator.Hide(UID, Type);
            IsVisible = false;
        }

        /// <summary>
        /// With no subscriber attached, nothing happens.
        /// </summary>
        public void Delete()
        {
            OnDelete?.Invoke(this);
        }

        internal delegate void DeleteFunc(ObjectProxy obj);
        internal event DeleteFunc OnDelete;

        public int Layer { get; protected set; }

        public int UID { get; private set; }

        public bool IsVisible { get; protected set; }

        protected DisplayOperator Operator { get; private set; }

        protected int Type { get; set; }

        /// <summary>
        /// A command is sent only when the new depth differs exactly from the stored one.
        /// </summary>
        public float Depth
        {
            get { return _Depth; }
            set
            {
                if (value != _Depth)
                {
                    Operator.Depth(UID, Type, value);
                    _Depth = value;
                }
            }
        }
    }
}
