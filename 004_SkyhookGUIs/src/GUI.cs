/*
 * Base for a game's GUI: it hooks mouse move and right-click input events, keeps a cursor that
 * follows the pointer, and routes input into a tree of elements under a root element. Subclasses
 * supply the cursor states, the default state and the elements. Initialize must run before any
 * mouse event or Draw, since those use RootElement, which only Initialize creates.
 */
using Skyhook.Application;
using Skyhook.Graphics;
using Skyhook.Input;
using Skyhook.Resources;
using System.Drawing;
using Skyhook.Texts;

namespace Skyhook.GUIs
{
    public abstract class GUI
    {
        public Game Game { get; private set; }
        public Display Display { get; private set; }
        public int Layer { get; private set; }
        public Cursor Cursor { get; private set; }

        protected GUIElement RootElement;

        protected abstract void SetDefaultCursorState();
        protected abstract void RegisterCursorStates();

        public GUI(Game game, Display display, int layer)
        {
            Game = game;
            Display = display;
            Layer = layer;

            InputEvents.Update();

            InputEvents.OnMouseMove += MouseMove;
            InputEvents.OnMouseRClick += MouseRClick;

            CreateCursor();
        }

        private void CreateCursor()
        {
            Cursor = new Cursor(Display, Game.Resources, Layer);
            // States are registered before the default is set, because Cursor.ChangeState throws
            // for an unregistered state.
            RegisterCursorStates();
            SetDefaultCursorState();
            Cursor.Put(MouseState.Position);
            Cursor.Show();
        }

        public void Initialize()
        {
            RootElement = new GUIElement(this, null);
            CreateElements(RootElement);
        }

        protected abstract void CreateElements(GUIElement rootelement);

        protected virtual void MouseMove(Point position)
        {
            // The cursor moves before the elements handle the move, so a rollover that changes the
            // cursor state acts on the already moved sprite.
            Cursor.Put(position);
            RootElement.OnMouseMove(position);
        }

        protected virtual void MouseRClick(Point position)
        {
            RootElement.OnMouseRClick(position);
        }

        public void OnStartDrawLoop() { }
        public void OnStopDrawLoop() { }
        public void BeforeDraw(int frame) { }

        public virtual void Draw(int frame)
        {
            InputEvents.Update();
            RootElement.Update();
        }

        public MouseState MouseState
        {
            get { return InputEvents.MouseState; }
        }

    }
}
