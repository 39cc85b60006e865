using Tizen.TV.UIFW;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Interface for application sync listener
    /// </summary>
    public interface IAppSync
    {
            /// <summary>
            /// call on App sync progress
            /// </summary>
            /// <param name="dim">Blind the backgorund for Installing application</param>
            /// <param name="percent">progress percent value</param>
            /// <param name="progress_img">progress image path</param>
            void OnProgress(bool dim, int percent, string progress_img);

            /// <summary>
            /// call on App sync installcomplete
            /// </summary>
            void OnInstallcomplete();

    }
}
