namespace Tizen.TV.FLUX
{
    /// <summary>
    /// Checks screens make before they touch a component.
    /// </summary>
    public static class FluxViewExtension
    {
        /// <summary>
        /// True when the view is missing or already disposed.
        /// </summary>
        public static bool IsEmpty(this FluxView view)
        {
            return view == null || view.Disposed;
        }
    }
}
