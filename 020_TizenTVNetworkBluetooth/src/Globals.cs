namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// State the product API classes share: whether the adapter was found (or made) enabled.
    /// </summary>
    internal static class Globals
    {
        internal static bool IsInitialize;
    }
}
