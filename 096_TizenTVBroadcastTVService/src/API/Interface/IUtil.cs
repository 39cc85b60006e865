using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.TVService.API.Interface
{
    /// <summary>
    /// IUtil interface for accessing utility APIs of ServiceLibrary.
    /// </summary>
    public interface IUtil : System.IDisposable
    {
        /// <summary>
        /// Reports the profile and screen whose audio is currently output.
        /// </summary>
        int GetMasterAudio(ref Profile profileId, ref int screenId);

        /// <summary>
        /// Set multi-hdmi mode.
        /// </summary>
        ///
        /// <remarks>
        /// When multi-hdmi mode is true, MultiviewPlanet will be inactive.
        /// </remarks>
        /// 
        /// <param name="flag">True:Activate multi-hdmi mode, false:Deactivate multi-hdmi mode.</param>
        /// <since_tizen>3.0</since_tizen>
        int SetMultiHDMIMode(bool flag);
    }

}
