// Stand-in for NUI's per-frame callback (Tizen.NUI.FrameUpdateCallbackInterface): once added to a
// window (Window.AddFrameUpdateCallback) its OnUpdate runs every frame, a main-loop tick; the Get
// and Bake calls read and write the position, size, scale and colour (opacity) of the window's
// view with the id given, and answer false when the window holds no such view.
using System;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class FrameUpdateCallbackInterface : IDisposable
    {
        internal Window Window { get; set; }

        public virtual void OnUpdate(float elapsedSeconds)
        {
        }

        public void Dispose()
        {
            Window = null;
        }

        protected bool GetPosition(uint id, Vector3 position)
        {
            View view = Find(id);
            if (view == null || position == null)
            {
                return false;
            }
            position.X = view.PositionX;
            position.Y = view.PositionY;
            position.Z = view.Position.Z;
            return true;
        }

        protected bool BakePosition(uint id, Vector3 position)
        {
            View view = Find(id);
            if (view == null || position == null)
            {
                return false;
            }
            view.Position = new Position(position.X, position.Y, position.Z);
            return true;
        }

        protected bool GetSize(uint id, Vector3 size)
        {
            View view = Find(id);
            if (view == null || size == null)
            {
                return false;
            }
            size.X = view.SizeWidth;
            size.Y = view.SizeHeight;
            size.Z = view.Size.Depth;
            return true;
        }

        /// <summary>
        /// Only width and height are written and Z is ignored in this stub, while NUI bakes the
        /// whole size, depth included.
        /// </summary>
        protected bool BakeSize(uint id, Vector3 size)
        {
            View view = Find(id);
            if (view == null || size == null)
            {
                return false;
            }
            view.SizeWidth = size.X;
            view.SizeHeight = size.Y;
            return true;
        }

        protected bool GetPositionAndSize(uint id, Vector3 position, Vector3 size) => GetPosition(id, position) && GetSize(id, size);

        protected bool GetScale(uint id, Vector3 scale)
        {
            View view = Find(id);
            if (view == null || scale == null)
            {
                return false;
            }
            scale.X = view.Scale.X;
            scale.Y = view.Scale.Y;
            scale.Z = view.Scale.Z;
            return true;
        }

        protected bool BakeScale(uint id, Vector3 scale)
        {
            View view = Find(id);
            if (view == null || scale == null)
            {
                return false;
            }
            view.Scale = new Vector3(scale.X, scale.Y, scale.Z);
            return true;
        }

        /// <summary>
        /// Only the alpha reaches the view, as its Opacity, and R, G and B are ignored here, while
        /// NUI bakes the whole colour.
        /// </summary>
        protected bool BakeColor(uint id, Vector4 color)
        {
            View view = Find(id);
            if (view == null || color == null)
            {
                return false;
            }
            view.Opacity = color.A;
            return true;
        }

        private View Find(uint id)
        {
            Window window = Window;
            if (window == null)
            {
                return null;
            }
            for (uint i = 0; i < window.LayerCount; i++)
            {
                View found = Find(window.GetLayer(i), id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static View Find(Container container, uint id)
        {
            // A view being torn down (disposed, its children gone) can still be in the tree for a frame.
            foreach (View child in container.Children?.ToArray() ?? global::System.Array.Empty<View>())
            {
                if (child == null)
                {
                    continue;
                }
                if (child.ID == id)
                {
                    return child;
                }
                View found = Find(child, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
