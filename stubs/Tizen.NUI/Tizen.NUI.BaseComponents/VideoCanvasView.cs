// Stand-in for NUI's video canvas view (VideoCanvasView): the view the TV shows video in; keeps
// whether its drawing is paused (Pause/Resume).
namespace Tizen.NUI.BaseComponents
{
    public class VideoCanvasView : View
    {
        public bool Paused { get; private set; }

        public void Pause() => Paused = true;

        public void Resume() => Paused = false;
    }
}
