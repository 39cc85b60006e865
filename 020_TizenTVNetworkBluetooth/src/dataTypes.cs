using System;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Enumeration for the multi advertising mode.
    /// </summary>
    public enum MultiAdvertisingState
    {
        /// <summary>
        /// Multi advertising mode is disabled.
        /// </summary>
        BtAdapterMultiAdvertisingDisabled,
        /// <summary>
        /// Multi advertising mode is enabled.
        /// </summary>
        BtAdapterMultiAdvertisingEnabled,
    }

    /// <summary>
    /// Enumeration for transmission power level using to control visibility of the BT Adapter
    /// </summary>
    public enum bt_adapter_tx_pwr_class
    {
        /// <summary>
        ///  Tx power class 1.5
        /// </summary>
        BT_TX_PWR_CLASS_1_5 = 1,
        /// <summary>
        ///  Tx power class 2
        /// </summary>
        BT_TX_PWR_CLASS_2 = 2,
    }

    /// <summary>
    /// Enumeration for the scanning mode.
    /// </summary>    
    public enum bt_le_scan_type_e
    {
        /// <summary>
        /// Passive scanning
        /// </summary>
        BT_LE_PASSIVE_SCAN = 0,
        /// <summary>
        /// Active scaning
        /// </summary>
        BT_LE_ACTIVE_SCAN = 1,
    }

    /// <summary>
    /// Enumerations of profile service id
    /// </summary>
    public enum ProfileServiceId
    {
        /// <summary>
        /// Res Service
        /// </summary>
        BT_RES_SERVICE_ID,
        /// <summary>
        /// SPP Service
        /// </summary>
        BT_SPP_SERVICE_ID,
        /// <summary>
        /// DUN Service
        /// </summary>
        BT_DUN_SERVICE_ID,
        /// <summary>
        /// A2DP Source Service
        /// </summary>
        BT_A2DP_SRC_SERVICE_ID,
        /// <summary>
        /// LAP Service
        /// </summary>
        BT_LAP_SERVICE_ID,
        /// <summary>
        /// HSP service
        /// </summary>
        BT_HSP_SERVICE_ID,
        /// <summary>
        /// HFP Service
        /// </summary>
        BT_HFP_SERVICE_ID,
        /// <summary>
        /// OPP Service
        /// </summary>
        BT_OPP_SERVICE_ID,
        /// <summary>
        /// FTP Service
        /// </summary>
        BT_FTP_SERVICE_ID,
        /// <summary>
        /// AVRCP Controller Service
        /// </summary>
        BT_AVRCP_CT_SERVICE_ID,
        /// <summary>
        /// ICP Service
        /// </summary>
        BT_ICP_SERVICE_ID,
        /// <summary>
        /// Sync Service
        /// </summary>
        BT_SYNC_SERVICE_ID,
        /// <summary>
        /// BPP Service
        /// </summary>
        BT_BPP_SERVICE_ID,
        /// <summary>
        /// BIP Service
        /// </summary>
        BT_BIP_SERVICE_ID,
        /// <summary>
        /// PANU Service
        /// </summary>
        BT_PANU_SERVICE_ID,
        /// <summary>
        /// NAP Service
        /// </summary>
        BT_NAP_SERVICE_ID,
        /// <summary>
        /// GN Service
        /// </summary>
        BT_GN_SERVICE_ID,
        /// <summary>
        /// SAP Service
        /// </summary>
        BT_SAP_SERVICE_ID,
        /// <summary>
        /// A2DP Service
        /// </summary>
        BT_A2DP_SERVICE_ID,
        /// <summary>
        /// AVRCP Service
        /// </summary>
        BT_AVRCP_SERVICE_ID,
        /// <summary>
        /// HID Service
        /// </summary>
        BT_HID_SERVICE_ID,
        /// <summary>
        /// VDP Service
        /// </summary>
        BT_VDP_SERVICE_ID,
        /// <summary>
        /// PBAP Service
        /// </summary>
        BT_PBAP_SERVICE_ID,
        /// <summary>
        /// HSP_HS Service
        /// </summary>
        BT_HSP_HS_SERVICE_ID,
        /// <summary>
        /// HFP_HS Service
        /// </summary>
        BT_HFP_HS_SERVICE_ID,
        /// <summary>
        /// MAP Service
        /// </summary>
        BT_MAP_SERVICE_ID,
        /// <summary>
        /// MN Service
        /// </summary>
        BT_MN_SERVICE_ID,
        /// <summary>
        /// HDP Service
        /// </summary>
        BT_HDP_SERVICE_ID,
        /// <summary>
        /// PCE service
        /// </summary>
        BT_PCE_SERVICE_ID
    }

    /// <summary>
    /// Enumeration for bt_avrcp_player_state_e.
    /// </summary>
    public enum PlayerState
    {
        /// <summary>
        /// Stop.
        /// </summary>
        Stopped = (int)bt_avrcp_player_state_e.BT_AVRCP_PLAYER_STATE_STOPPED,
        /// <summary>
        /// Play.
        /// </summary>
        Playing = (int)bt_avrcp_player_state_e.BT_AVRCP_PLAYER_STATE_PLAYING,
        /// <summary>
        /// Pause.
        /// </summary>
        Paused = (int)bt_avrcp_player_state_e.BT_AVRCP_PLAYER_STATE_PAUSED,
        /// <summary>
        /// Forward Seek.
        /// </summary>
        SeekForward = (int)bt_avrcp_player_state_e.BT_AVRCP_PLAYER_STATE_FORWARD_SEEK,
        /// <summary>
        /// Rewind seek.
        /// </summary>
        SeekRewind = (int)bt_avrcp_player_state_e.BT_AVRCP_PLAYER_STATE_REWIND_SEEK
    }

    /// <summary>
    /// Enumeration for bt_avrcp_repeat_mode_e/bt_avrcp_player_setting_info_repeat
    /// </summary>
    public enum RepeatMode
    {
        /// <summary>
        /// Off.
        /// </summary>
        Off = 0,
        /// <summary>
        /// Single Track.
        /// </summary>
        SingleTrack = 1,
        /// <summary>
        /// All Track.
        /// </summary>
        AllTrack = 2,
        /// <summary>
        /// Group.
        /// </summary>
        Group = 3
    }

    /// <summary>
    /// Enumeration for bt_avrcp_scan_mode_e.
    /// </summary>
    public enum ScanMode
    {
        /// <summary>
        /// Off
        /// </summary>
        Off = 0,
        /// <summary>
        /// All Track.
        /// </summary>
        AllTrack = 1,
        /// <summary>
        /// Group.
        /// </summary>
        Group = 2
    }

    /// <summary>
    /// Enumeration for bt_avrcp_shuffle_mode_e.
    /// </summary>
    public enum ShuffleMode
    {
        /// <summary>
        /// Off
        /// </summary>
        Off = 0,
        /// <summary>
        /// All Track.
        /// </summary>
        AllTrack = 1,
        /// <summary>
        /// Group.
        /// </summary>
        Group = 2
    }
}
