using System;
using System.ComponentModel;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Enumeration for bt sync3d device mode.
    /// This enumeration has been Deprecated.
    /// </summary>
    [Obsolete("Sync3dDtvMode is deprecated, please do not use this"), EditorBrowsable(EditorBrowsableState.Never)]
    public enum Sync3dDtvMode
    {
        /// <summary>
        /// Idle.
        /// </summary>
        BT_SYNC3D_DTV_MODE_IDLE = 0,
        /// <summary>
        /// Master.
        /// </summary>
        BT_SYNC3D_DTV_MODE_MASTER = 1,
        /// <summary>
        /// Slave.
        /// </summary>
        BT_SYNC3D_DTV_MODE_SLAVE = 2,
        /// <summary>
        /// StandAlone.
        /// </summary>
        BT_SYNC3D_DTV_MODE_STANDALONE  = 3
    }

    /// <summary>
    /// Enumeration for bt sync3d view type
    /// This enumeration has been Deprecated.
    /// </summary>
    [Obsolete("Sync3dViewType is deprecated, please do not use this"), EditorBrowsable(EditorBrowsableState.Never)]
    public enum Sync3dViewType
    {
        /// <summary>
        /// 3D.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_3D = 0,
        /// <summary>
        /// 2D+2D 120Hz.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_2D2D_120,
        /// <summary>
        /// 2D+2D 240Hz.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_2D2D_240,
        /// <summary>
        /// 2D+3D.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_2D3D,
        /// <summary>
        /// 3D+2D.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_3D2D,
        /// <summary>
        /// 3D+3D.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_3D3D,
        /// <summary>
        /// [PIP] Quad View 3D.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_QUADVIEW,
        /// <summary>
        /// No Shuttering.
        /// </summary>
        BT_SYNC3D_VIEW_TYPE_NO_SHUTTERING
    }

    /// <summary>
    /// Enumeration for bt sync3d callback event type
    /// This enumeration has been Deprecated.
    /// </summary>
    [Obsolete("Sync3dEventType is deprecated, please do not use this"), EditorBrowsable(EditorBrowsableState.Never)]
    public enum Sync3dEventType
    {
        /// <summary>
        /// A 3D mode indicating single view. This mode implies that no shuttering
        /// effect will occur and both of the lenses will be clear.
        /// </summary>
        SYNC3D_CODE_CHANGE_EVENT = 0,
        /// <summary>
        /// Normal 2D-3D3D Stereo mode.
        /// </summary>
        SYNC3D_FRAME_PERIOD_CHANGE_EVENT = 1
        }
}
