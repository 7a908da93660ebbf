using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Controls
{
    /// <summary>
    /// A node of the on-screen control tree. Children are placed at their Position relative to
    /// their parent; a control's Size is measured by ComputeSize and kept until invalidated.
    /// </summary>
    public class Control
    {
        private List<Control> children = new List<Control>();
        private Control parent;
        private Vector2 position;
        private Vector2 size;
        private bool sizeValid;

        public Vector2 Position
        {
            get { return position; }
            set
            {
                position = value;
                // The parent's extent depends on where its children stand.
                if (parent != null)
                    parent.InvalidateAutoSize();
            }
        }

        public Vector2 Size
        {
            get
            {
                if (!sizeValid)
                {
                    size = ComputeSize();
                    sizeValid = true;
                }
                return size;
            }
        }

        public int ChildCount
        {
            get { return children.Count; }
        }

        public Control this[int index]
        {
            get { return children[index]; }
        }

        public void AddChild(Control child)
        {
            if (child.parent != null)
                child.parent.RemoveChild(child);
            children.Add(child);
            child.parent = this;
            InvalidateAutoSize();
        }

        public void RemoveChild(Control child)
        {
            if (children.Remove(child))
            {
                child.parent = null;
                InvalidateAutoSize();
            }
        }

        /// <summary>
        /// The size is measured again at its next use, here and up the tree.
        /// </summary>
        public void InvalidateAutoSize()
        {
            sizeValid = false;
            if (parent != null)
                parent.InvalidateAutoSize();
        }

        /// <summary>
        /// The box from this control's origin that holds every child.
        /// </summary>
        public virtual Vector2 ComputeSize()
        {
            Vector2 extent = Vector2.Zero;
            foreach (Control child in children)
            {
                extent = Vector2.Max(extent, child.Position + child.Size);
            }
            return extent;
        }

        public virtual void Update(GameTime gametime)
        {
            foreach (Control child in children.ToArray())
            {
                child.Update(gametime);
            }
        }

        public virtual void HandleInput(Base.InputState input, PlayerIndex a_controllingPlayer)
        {
            foreach (Control child in children.ToArray())
            {
                child.HandleInput(input, a_controllingPlayer);
            }
        }

        /// <summary>
        /// Draws the children, each at the context's offset plus its position.
        /// </summary>
        public virtual void Draw(DrawContext context)
        {
            Vector2 origin = context.DrawOffset;
            foreach (Control child in children)
            {
                context.DrawOffset = origin + child.Position;
                child.Draw(context);
            }
        }

        /// <summary>
        /// Draws a whole tree at an offset inside one Begin/End of the batch.
        /// </summary>
        public static void BatchDraw(Control control, GraphicsDevice device, Base.SmartSpriteBatch spriteBatch, Vector2 offset, GameTime gameTime)
        {
            DrawContext context = new DrawContext();
            context.Device = device;
            context.GameTime = gameTime;
            context.SpriteBatch = spriteBatch;
            context.DrawOffset = offset + control.Position;

            spriteBatch.Begin();
            control.Draw(context);
            spriteBatch.End();
        }
    }
}
