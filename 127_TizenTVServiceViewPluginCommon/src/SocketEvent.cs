/*
 * Enumerates socket event kinds, with OnSelected as the only value.
 */
namespace Tizen.TV.Service.ViewPlugin.Common
{
    public enum SocketEvent
    {
        /// <summary>
        /// As the first member with no explicit value, this equals zero.
        /// </summary>
        OnSelected
    }
}
