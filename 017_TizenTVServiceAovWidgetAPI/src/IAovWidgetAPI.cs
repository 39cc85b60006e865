using System;

namespace Tizen.TV.Service.AovWidgetAPI
{
    /// <summary>
    /// An enumeration for 'Widget State'.
    /// </summary>
    public enum AOVWidgetState
    {
        /// <summary>Nothing</summary> 
        None,
        /// <summary>Widget is launched</summary>
        Launch,
        /// <summary>Widget is shown</summary>
        Show,
        /// <summary>Widget is hided</summary>
        Hide,
        /// <summary>Widget exits</summary>
        Exit,
        /// <summary>Widget is dimmed</summary>
        Dimmed
    }

    /// <summary>
    /// API to communicate with AOV platform service.
    /// </summary>
    public interface IAovWidgetAPI
    {
        /// <summary>
        /// Registers a callback event handlers and get notified about events related to the AOV widget.
        /// </summary>
        /// <param name="AppId">The application ID of the widget application</param>
        /// <param name="callbacks">Event callback functions about events related to the AOV widget</param>
        /// <param name="pData">The pointer to user data</param>
        /// <returns>true if callback is successfully registered, or false</returns>
        bool InitializeAovWidgetAPI(string AppId, AovWidgetCallbacks callbacks, IntPtr pData);
        /// <summary>
        /// Ungisters the callback.
        /// </summary>
        /// <returns>true if successfully finalized, or false</returns>
        bool FinalizeAovWidgetAPI();
        /// <summary>
        /// gets the state of the widget.
        /// </summary>
        /// <returns> The widget current state</returns>
        AOVWidgetState GetAOVWidgetState();
        /// <summary>
        /// Sends the status of the widget application to the widget container and the widget viewer
        /// </summary>
        /// <param name="key">The key of the widget status information</param>
        /// <param name="value">The value of the widget status information</param>
        /// <returns>true if send to container/viewer successfully processed, or false</returns>
        bool NotifyWidgetStatus(string key, string value);
    }
}
