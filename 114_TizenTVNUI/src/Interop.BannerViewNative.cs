namespace Tizen.TV.NUI
{
    internal static partial class Interop
    {
        /// <summary>
        /// The banner view's native bindings: Banner and BannerPrivate import them under an alias
        /// and call none of them.
        /// </summary>
        internal static class BannerViewNative
        {
        }
    }
}
