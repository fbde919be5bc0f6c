/*
 * Forms a tree of GUI elements in which each element joins its parent's children when built.
 * Moving an element, or changing its depth, carries all its descendants by the same offset. Mouse
 * moves and right-clicks travel down from the root to children whose bounds hold the pointer. For
 * moves, a child whose bounds held the previous position also gets the move. Each parent compares
 * the new position with the one it last saw to raise rollover and rollout on its children.
 * Subclasses draw through the Put, Resize and SetDepth hooks.
 */
using Skyhook.Application;
using Skyhook.Graphics;
using Skyhook.Input;
using Skyhook.Maths;
using Skyhook.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Skyhook.GUIs
{
    public class GUIElement
    {
        protected GUI GUI { get; private set; }

        private GUIElement Parent;
        private List<GUIElement> Children = new List<GUIElement>();

        private Point _Position = Point.Empty;
        private Size _Size = Size.Empty;
        private float _Depth = 0;

        private Point PreviousMousePosition = Point.Empty;

        public GUIElement(GUI gui, GUIElement parent)
        {
            GUI = gui;
            Parent = parent;

            if (Parent != null)
                Parent.Children.Add(this);

            // Runs from the base constructor, so an override executes before the subclass
            // constructor body has set its own fields.
            CreateChildElements();
        }

        public virtual void CreateChildElements() { }

        public Point Position
        {
            get { return _Position; }
            set
            {
                foreach (GUIElement child in Children)
                {
                    // Example: moving from (10,10) to (30,15) gives offset (20,5), so a child at
                    // (12,40) goes to (32,45), and its own children follow through the same
                    // setter.
                    var offset = value.Substract(_Position);
                    child.Position = child.Position.Add(offset);
                }
                _Position = value;
                Put(_Position);
            }
        }

        protected virtual void Put(Point position) { }

        public Size Size
        {
            get { return _Size; }
            set
            {
                _Size = value;
                Resize(_Size);
            }
        }

        protected virtual void Resize(Size size) { }

        public float Depth
        {
            get { return _Depth; }
            set
            {
                foreach (GUIElement child in Children)
                {
                    // The child keeps its depth relative to this element: with this element at 1,
                    // a child at 3 and a new depth of 5, the child becomes 7.
                    child.Depth = child.Depth - _Depth + value;
                }
                _Depth = value;
                SetDepth(_Depth);
            }
        }

        protected virtual void SetDepth(float depth) { }

        public Rectangle Bound
        {
            // Size starts empty, and a zero-size rectangle contains no point, so until Size is set
            // the element gets no mouse events from its parent.
            get { return new Rectangle(Position, Size); }
        }

        public virtual void Update()
        {
            foreach (GUIElement child in Children)
                child.Update();
        }

        public virtual void Show() { }

        public virtual void Hide() { }

        public void OnMouseMove(Point position)
        {
            foreach (GUIElement child in Children)
            {
                // Children under the pointer, or that it has just left, get the move passed further
                // down the tree, so their own children see the pointer leave too.
                if (child.Bound.Contains(position) || child.Bound.Contains(PreviousMousePosition))
                    child.OnMouseMove(position);

                // Rollover state comes from this element's previous pointer position.
                if (child.Bound.Contains(PreviousMousePosition))
                {
                    if (!child.Bound.Contains(position))
                        child.OnMouseRollOut();
                }
                if (!child.Bound.Contains(PreviousMousePosition))
                {
                    if (child.Bound.Contains(position))
                        child.OnMouseRollOver();
                }
            }
            PreviousMousePosition = position;
        }

        public virtual void OnMouseRClick(Point position)
        {
            foreach (GUIElement child in Children)
            {
                if (child.Bound.Contains(position))
                    child.OnMouseRClick(position);
            }
        }

        public virtual void OnMouseRollOver()
        { }

        public virtual void OnMouseRollOut()
        { }

    }
}
