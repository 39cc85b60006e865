// Stand-in for NUI's layer (Tizen.NUI.Layer): a container of views as big as its window.
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI
{
    public class Layer : Container
    {
        public Layer()
        {
        }

        public string Name { get; set; } = "";

        public bool Visibility { get; private set; } = true;

        public Window Window => ParentWindow;

        internal Window ParentWindow { get; set; }

        public void Show() => Visibility = true;

        /// <summary>The view of that id in this layer's tree, or null.</summary>
        public View FindChildById(uint id)
        {
            var queue = new System.Collections.Generic.Queue<View>(Children);
            while (queue.Count > 0)
            {
                View view = queue.Dequeue();
                if (view.ID == id)
                {
                    return view;
                }
                view.Children.ForEach(queue.Enqueue);
            }
            return null;
        }

        public void Hide() => Visibility = false;

        public void RaiseToTop() => ParentWindow?.MoveLayer(this, int.MaxValue);

        public void LowerToBottom() => ParentWindow?.MoveLayer(this, 0);

        /// <summary>Puts this layer just below the given one in the same window.</summary>
        public void LowerBelow(Layer target)
        {
            if (ParentWindow == null || target?.ParentWindow != ParentWindow)
            {
                return;
            }
            int from = -1, to = -1;
            for (uint i = 0; i < ParentWindow.LayerCount; i++)
            {
                if (ParentWindow.GetLayer(i) == this) from = (int)i;
                if (ParentWindow.GetLayer(i) == target) to = (int)i;
            }
            // Already below stays; otherwise it goes in at the target's place, pushing it up one.
            if (from > to)
            {
                ParentWindow.MoveLayer(this, to);
            }
        }

        internal override Size ResolvedSize => ParentWindow != null ? new Size(ParentWindow.WindowSize.Width, ParentWindow.WindowSize.Height) : new Size(1920, 1080);
    }
}
