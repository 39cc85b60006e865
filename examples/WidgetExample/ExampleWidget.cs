// README's example widget for 143_WidgetContainer: a label filling the widget's window that tells the
// widget's state (created, resized, paused, resumed); it leaves the window when the widget is removed.
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Example
{
    public class ExampleWidget : Widget
    {
        private TextLabel label;

        protected override void OnCreate(string contentInfo, Window window)
        {
            label = new TextLabel("created " + contentInfo) { Name = "ExampleWidget" };
            window.Add(label);
            OnResize(window);
        }

        protected override void OnResize(Window window)
        {
            label.Size2D = new Size2D(window.WindowSize.Width, window.WindowSize.Height);
        }

        protected override void OnPause() => label.Text = "paused";

        protected override void OnResume() => label.Text = "resumed";

        protected override void OnTerminate(string contentInfo, TerminationType type)
        {
            label.Unparent();
            label.Dispose();
        }
    }
}
