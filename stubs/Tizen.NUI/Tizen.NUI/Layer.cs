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

        public void Hide() => Visibility = false;

        public void RaiseToTop() => ParentWindow?.MoveLayer(this, int.MaxValue);

        public void LowerToBottom() => ParentWindow?.MoveLayer(this, 0);

        internal override Size ResolvedSize => ParentWindow != null ? new Size(ParentWindow.WindowSize.Width, ParentWindow.WindowSize.Height) : new Size(1920, 1080);
    }
}
