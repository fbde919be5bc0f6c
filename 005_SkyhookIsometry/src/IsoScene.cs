using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;

using Skyhook.Isometry.Paths;

namespace Skyhook.Isometry
{
    /// <summary>
    /// Owns the world, the object factory, the dynamic objects and the path finder; CreateWorld
    /// must be called before objects are created.
    /// </summary>
    public class IsoScene
    {
        public IsoFactory Factory { get; private set; }
        /// <summary>
        /// PathsCount and Timer accumulate over all FindPath calls; the stopwatch is never reset
        /// here.
        /// </summary>
        public int PathsCount;
        public Stopwatch Timer = new Stopwatch();

        // множество объектов сцены
        private HashSet<IsoObject> Objects = new HashSet<IsoObject>();
        /// <summary>
        /// Removal is deferred so that objects removing themselves in Update do not modify Objects
        /// while it is enumerated.
        /// </summary>
        private HashSet<IsoObject> ObjectsForRemove = new HashSet<IsoObject>();

        // поиск путей
        private PathFinder Paths = new PathFinder();

        // содержимое
        private IsoWorld World;

        public int Tick { get; private set; }

        public IsoScene()
        {
            Factory = new IsoFactory();
            Tick = 0;
        }

        // создать мир заданного размера
        public virtual void CreateWorld(int width, int height, IsoMetrics metrics)
        {
            World = new IsoWorld (width, height, metrics);
        }
        
        // создать статичный объект в заданной тайловой координате (встанет в середину)
        public T CreateStaticObjectTile<T>(Point tile, String assetname) where T : IsoObjectStatic
        {
            return CreateStaticObjectPosition<T>(Metrics.ConvertTileToPosition(tile), assetname);
        }

        // создать статичный объект в заданной локальной позиции мира
        public T CreateStaticObjectPosition<T>(Point pos, String assetname) where T : IsoObjectStatic
        {
            // Order matters: the screen position and the container subscribe to the put events
            // before PutInitialPosition raises OnInitialPut.
            T obj = Factory.CreateObject<T>(assetname);
            IsoScreenPosition screenposition = new IsoScreenPosition(obj, Metrics);
            IsoViewContainer container = Factory.CreateViewContainer<T>(obj);
            container.ConnectToObject(obj, screenposition);
            // World and scene are connected before the initial put, because placement clamps
            // against the world and adds the object to it.
            obj.ConnectToWorld(World);
            obj.ConnectToScene(this);
            obj.PutInitialPosition(pos);
            // Initialize runs last, so handlers it attaches do not receive the initial put.
            obj.Initialize();
            return obj;
        }

        // создать динамичный объект в заданной тайловой координате (встанет в середину)
        public T CreateObjectTile<T>(Point tile, String assetname) where T : IsoObject
        {
            return CreateObjectPosition<T>(Metrics.ConvertTileToPosition(tile), assetname);
        }

        // создать динамичный объект в заданной локальной позиции мира
        public T CreateObjectPosition<T>(Point pos, String assetname) where T : IsoObject
        {
            T obj = CreateStaticObjectPosition<T>(pos, assetname);
            // Only dynamic objects join the per-tick update set.
            AddObject(obj);
            return obj;
        }

        // виртуальный метод обновления состояния сцены
        public virtual void Update(int tick)
        {
            Tick = tick;

            // обновить состояния всех объектов
            // A copy is walked, so objects created during an update join from the next tick.
            foreach (IsoObject obj in new List<IsoObject>(Objects))
            {
                if (!ObjectsForRemove.Contains(obj))
                    obj.Update();
            }

            // убрать объекты, помеченные для удаления
            foreach (IsoObject obj in ObjectsForRemove)
            {
                Objects.Remove(obj);
            }

            ObjectsForRemove.Clear();
        }

        // было создано
        internal void AddObject(IsoObject obj)
        {
            Objects.Add(obj);
        }

        // было удалено
        internal void RemoveObject(IsoObject obj)
        {
            ObjectsForRemove.Add(obj);
        }

        // инициализировать поиск путей по миру
        public void InitPaths()
        {
            // Snapshots the blocked tiles at call time; tiles blocked later are not seen by the
            // path finder until InitPaths is called again.
            Paths.Initialize(World);
        }

        // найти путь от тайла объекта до тайловой точки target
        public Path FindPath(IsoObjectStatic obj, Point target)
        {
            Timer.Start();
            Path res = Paths.Find(obj.Tile, target);
            Timer.Stop();
            PathsCount++;
            return res;
        }

        // заблокировать тайл
        public void BlockTile(Point tile)
        {
            // Coordinates are not range-checked; out-of-range tiles throw.
            World.Block(tile.X, tile.Y);
        }

        public int ObjectsCount
        {
            // Counts every object placed in world tiles, static and dynamic alike.
            get { return World.Count; }
        }

        // предоставление данных сцены
        public IsoMetrics Metrics { get { return World.Metrics; } }
        public int Width { get { return World.Width; } }         // ширина мира (в тайлах)
        public int Height { get { return World.Height; } }       // высота мира (в тайлах)
    }
}
