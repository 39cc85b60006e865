namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Class ExterntionData.
    /// </summary>
    public class ExterntionData
    {
        /// <summary>
        /// If can be dimmed, true can be dimmed, false can not be dimmed
        /// </summary>
        public bool dim;
    }
}
