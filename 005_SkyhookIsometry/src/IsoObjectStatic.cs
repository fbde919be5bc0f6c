using System.Drawing;

namespace Skyhook.Isometry
{
    /// <summary>
    /// Object placed in the world; positions are unusable until PutInitialPosition has run.
    /// </summary>
    public class IsoObjectStatic
    {
        public delegate void RemoveFunc(IsoObjectStatic obj);

        // события
        public event Events.PointEvent OnPut;
        public event Events.PointEvent OnInitialPut;
        public event RemoveFunc OnRemove;

        // ссылки на мир и сцену
        private IsoWorld World;
        public IsoScene Scene { get; private set; }
        private IsoObjectPosition _Position;

        // виртуальный метод, в котором можно определять обработчики событий объекта
        public virtual void Initialize() { }

        // связать экземпляр с миром
        internal void ConnectToWorld(IsoWorld world)
        {
            World = world;
        }

        // связать экземпляр со сценой
        internal void ConnectToScene(IsoScene scene)
        {
            Scene = scene;
        }

        // установить первоначальную позицию объекта
        internal void PutInitialPosition(Point position)
        {
            // ConnectToWorld must come first, because the position trims against the world bounds.
            _Position = new IsoObjectPosition(World);
            _Position.PutPosition(position);

            // The event fires before the object is added to its tile, so handlers see the position
            // but not the tile membership.
            Events.RaisePointEvent(OnInitialPut, _Position.Position);
            World.AddObject(this);
            // The tile change handler is attached only after AddObject, so the initial placement
            // is not applied to tiles twice.
            _Position.OnTileChange += UpdateWorld;
        }

        // переместить объект на другую тайловую-точку
        public void PutTile(Point tile)
        {
            _Position.PutTile(tile);
            Events.RaisePointEvent(OnPut, _Position.Position);
        }

        // переместить объект на другую точку
        public void PutPosition(Point position)
        {
            _Position.PutPosition(position);
            Events.RaisePointEvent(OnPut, _Position.Position);
        }

        // обновить тайл мира
        private void UpdateWorld(Point tile)
        {
            World.UpdateObjectTile(this, tile);
        }

        // удалить объект из сцены
        public virtual void Remove()
        {
            // Removal from the world tile comes before OnRemove, so views are notified after the
            // world no longer holds the object.
            World.RemoveObject(this);
            if (OnRemove != null)
            {
                OnRemove(this);
            }
        }

        // возвратить позицию и положение объекта
        public Point Position { get { return _Position.Position; } }

        public Point Tile { get { return _Position.Tile; } }
    }
}
