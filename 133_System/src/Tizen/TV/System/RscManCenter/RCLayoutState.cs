namespace Tizen.TV.System.RscManCenter
{
    /// <summary>
    /// Enumeration for layout changes.
    /// <since_tizen> 6 </since_tizen>
    /// </summary>
    public enum RCLayoutState
    {
        /// <summary>
        /// State for layout changes.
        /// <since_tizen> 6 </since_tizen>
        /// </summary>
        LayoutChangeStart,
        /// <summary>
        /// State for changing layout complete.
        /// <since_tizen> 6 </since_tizen>
        /// </summary>
        LayoutChangeDone
    }
}
