namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// The app's tuner state: the frontend tuner the channel queries go to (the main tuner, 0).
    /// </summary>
    class StateManager
    {
        public static StateManager Instance { get; } = new StateManager();

        public ushort FrontendTunerID { get; set; } = 0;
    }
}
