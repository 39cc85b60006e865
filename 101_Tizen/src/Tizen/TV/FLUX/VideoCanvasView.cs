namespace Tizen.TV.FLUX
{
    /// <summary>
    /// The FLUX view the TV shows video in, placed in units like any FluxView; keeps whether its
    /// drawing is paused (Pause/Resume).
    /// </summary>
    public class VideoCanvasView : FluxView
    {
        public bool Paused { get; private set; }

        public void Pause() => Paused = true;

        public void Resume() => Paused = false;

        /// <summary>
        /// The video window control (Tizen.TV.NUI's IVideoWindowControl, which FLUX can't name) whose
        /// output the view shows.
        /// </summary>
        public object Player { get; private set; }

        public void SetPlayer(object videoWindowControl) => Player = videoWindowControl;

        /// <summary>
        /// Whether the video geometry stops following the view's (set by the ViewPlugin Home tiles, 139).
        /// </summary>
        public bool DisableAutoUpdateVideoGeometry { get; set; }

        /// <summary>
        /// Whether the player is updated asynchronously.
        /// </summary>
        public bool AsynchronousPlayerUpdate { get; set; }
    }
}
