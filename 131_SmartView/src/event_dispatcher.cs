namespace SmartView
{
    /// <summary>
    /// Dispatch the event.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    /// <feature>http://tizen.org/feature/network.websocket</feature>
    internal delegate void ProxyInternalCallback(string function, object data);

    /// <summary>
    /// Defines proxy callback.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    /// <feature>http://tizen.org/feature/network.websocket</feature>
    public delegate void ProxyCallback(string response, object data);

    /// <summary>
    /// Defines an enumerator which contain proxy callback types.
    /// </summary>
    /// <since_tizen> 6 </since_tizen>
    /// <feature>http://tizen.org/feature/network.websocket</feature>
    public enum ProxyCallbackTypes
    {
        /// <summary>
        /// Order follows the declaration; ProxyCallbackMax comes last, after the real callback
        /// kinds.
        /// </summary>
        ProxyCallbackOnOpen,
        ProxyCallbackOnClose,
        ProxyCallbackOnError,
        ProxyCallbackOnMessage,
        ProxyCallbackMax
    }
}
