namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// Http request listener class
    /// </summary>
    public interface IHttpRequestListener
    {
        /// <summary>
        /// Interface for preview image updating.
        /// </summary>
        void OnUpdatePreview(string url);

        /// <summary>
        /// Update application info
        /// </summary>
        void OnUpdateAppInfo(string storeId);

        /// <summary>
        /// update preview, server notification.
        /// </summary>
        void OnUpdate();
    }
}
