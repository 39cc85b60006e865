// Stand-in for NUI's widget (Tizen.NUI.Widget): one instance of a widget class that a widget
// application provides; the widget service (WidgetService) makes it, gives it its own window and
// calls its lifecycle (create, resize, pause, resume, terminate).
namespace Tizen.NUI
{
    public class Widget
    {
        public enum TerminationType
        {
            Permanent,
            Temporary,
        }

        public Widget()
        {
        }

        /// <summary>The content info the widget last set (SetContentInfo), given back to it on terminate.</summary>
        internal string ContentInfo { get; private set; } = "";

        public void SetContentInfo(string contentInfo) => ContentInfo = contentInfo ?? "";

        protected virtual void OnCreate(string contentInfo, Window window)
        {
        }

        protected virtual void OnTerminate(string contentInfo, TerminationType type)
        {
        }

        protected virtual void OnPause()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected virtual void OnResize(Window window)
        {
        }

        internal void Create(string contentInfo, Window window)
        {
            ContentInfo = contentInfo ?? "";
            OnCreate(ContentInfo, window);
        }

        internal void Terminate(TerminationType type) => OnTerminate(ContentInfo, type);

        internal void Pause() => OnPause();

        internal void Resume() => OnResume();

        internal void Resize(Window window) => OnResize(window);
    }
}
