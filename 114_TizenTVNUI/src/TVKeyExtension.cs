using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Key helpers of the TV controls.
    /// </summary>
    public static class TVKeyExtension
    {
        /// <summary>
        /// The key name as a vertical list reads it. The remote here is held one way only, so the
        /// name is the key's own.
        /// </summary>
        public static string KeyPressedNameInVerticalDirection(this Key key)
        {
            return key?.KeyPressedName ?? "";
        }
    }
}
