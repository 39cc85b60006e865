using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// Passes the manager by ref, so an implementation may replace the caller's instance as well as
    /// register generators into it.
    /// </summary>
    public interface IViewPluginFactory
    {
        /// <summary>
        /// Get ViewPlugin which is substituted from derived class of IViewPluginFactory
        /// </summary>
        /// <param name="vvm"> Hash map of ID and delegate, Id is used as the key to retrieve the delegate in 'hashs'</param>
        /// <returns> The result of the request </returns>
        bool GetViewPlugin(ref ViewPluginPageVersionManager vvm);
    }
}
