using System;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    /// <summary>
    /// Disclaimer Changed Listener Interface
    /// </summary>
    public interface IDisclaimerChangedListener
    {
        /// <summary>
        /// On Disclaimer Changed
        /// </summary>
        /// <param name="arg">arg</param>
        void OnDisclaimerChanged(Object arg);
    }
}
