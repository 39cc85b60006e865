using System;

namespace Tizen.TV.Service.AovWidgetAPI
{
    /// <summary>
    /// Event callback function for show noti.
    /// </summary>
    /// <param name="pUserData">The pointer to user data</param>
    public delegate void AovWidgetCallback_Show(IntPtr pUserData);
    /// <summary>
    /// Event callback function for hide noti.
    /// </summary>
    /// <param name="pUserData">The pointer to user data</param>
    public delegate void AovWidgetCallback_Hide(IntPtr pUserData);
    /// <summary>
    /// Event callback function for dim noti.
    /// </summary>
    /// <param name="pUserData">The pointer to user data</param>
    public delegate void AovWidgetCallback_Dimmed(IntPtr pUserData);
    /// <summary>
    /// Event callback function for removed_dim noti.
    /// </summary>
    /// <param name="pUserData">The pointer to user data</param>
    public delegate void AovWidgetCallback_DimRemoved(IntPtr pUserData);
}
