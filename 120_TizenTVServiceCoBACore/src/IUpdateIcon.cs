using Tizen.TV.Application;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Interface for update icon
    /// </summary>
    internal interface IUpdateIcon
    {
        /// <summary>
        /// Update Component Icon
        /// </summary>
        /// <param name="storeId">storeId</param>
        /// <param name="focused">focused</param>
        /// <param name="normal">normal</param>
        void UpdateIcon(string storeId, string focused, string normal);
    }

}
