using System;

namespace Tizen.TV.Network.Bluetooth
{
    /// <summary>
    /// Media information of the remote player.
    /// </summary>
    public class BtAvrcpCtGetMediaInfoEventArgs : EventArgs
    {
        private BtAvrcpCtMediaInfo _media_info;
        internal BtAvrcpCtGetMediaInfoEventArgs(BtAvrcpCtMediaInfo media_info)
        {
            _media_info = media_info;
        }

        public BtAvrcpCtMediaInfo media_info
        {
            get
            {
                return _media_info;
            }
        }
    }

    /// <summary>
    /// AVRCP features of the remote device.
    /// </summary>
    public class BtAvrcpRemoteFeaturesEventArgs : EventArgs
    {
        private BtAvrcpRemoteFeatures _avrcp_remote_features;
        internal BtAvrcpRemoteFeaturesEventArgs(BtAvrcpRemoteFeatures avrcp_remote_features)
        {
            _avrcp_remote_features = avrcp_remote_features;
        }

        public BtAvrcpRemoteFeatures avrcp_remote_features
        {
            get
            {
                return _avrcp_remote_features;
            }
        }
    }

    /// <summary>
    /// The mute status changed.
    /// </summary>
    public class BtAvrcpMuteStatusChangedEventArgs : EventArgs
    {
        private bool _mute_status;
        internal BtAvrcpMuteStatusChangedEventArgs(bool mute_status)
        {
            _mute_status = mute_status;
        }

        public bool mute_status
        {
            get
            {
                return _mute_status;
            }
        }
    }

    /// <summary>
    /// A key event received from the remote device.
    /// </summary>
    public class BtAvrcpKeyEventReceivedEventArgs : EventArgs
    {
        private BtAvrcpKeyEvent _key_event;
        internal BtAvrcpKeyEventReceivedEventArgs(BtAvrcpKeyEvent key_event)
        {
            _key_event = key_event;
        }

        public BtAvrcpKeyEvent key_event
        {
            get
            {
                return _key_event;
            }
        }
    }

    /// <summary>
    /// The track of the remote player changed.
    /// </summary>
    public class BtAvrcpCtTrackChangedEventArgs : EventArgs
    {
        private BtAvrcpCtTrackInfo _track_info;
        private int _track_id;
        internal BtAvrcpCtTrackChangedEventArgs(BtAvrcpCtTrackInfo track_info, int track_id)
        {
            _track_info = track_info;
            _track_id = track_id;
        }

        public BtAvrcpCtTrackInfo track_info
        {
            get
            {
                return _track_info;
            }
        }

        public int track_id
        {
            get
            {
                return _track_id;
            }
        }
    }

    /// <summary>
    /// The play position of the remote player changed.
    /// </summary>
    public class BtAvrcpCtPlayPosChangedEventArgs : EventArgs
    {
        private uint _player_pos;
        internal BtAvrcpCtPlayPosChangedEventArgs(uint player_pos)
        {
            _player_pos = player_pos;
        }

        public uint player_pos
        {
            get
            {
                return _player_pos;
            }
        }
    }

    /// <summary>
    /// The play status of the remote player changed.
    /// </summary>
    public class BtAvrcpCtPlayStatusChangedEventArgs : EventArgs
    {
        private bt_avrcp_player_state_e _player_status;
        internal BtAvrcpCtPlayStatusChangedEventArgs(bt_avrcp_player_state_e player_status)
        {
            _player_status = player_status;
        }

        public bt_avrcp_player_state_e player_status
        {
            get
            {
                return _player_status;
            }
        }
    }

    /// <summary>
    /// The volume changed on the remote device.
    /// </summary>
    public class BtAvrcpSetVolumeChangedCbEventArgs : EventArgs
    {
        private ushort _volume;
        internal BtAvrcpSetVolumeChangedCbEventArgs(ushort volume)
        {
            _volume = volume;
        }

        public ushort volume
        {
            get
            {
                return _volume;
            }
        }
    }

    /// <summary>
    /// The volume of the AVRCP controller changed.
    /// </summary>
    public class BtAvrcpCtVolumeChangedEventArgs : EventArgs
    {
        private ushort _volume;
        internal BtAvrcpCtVolumeChangedEventArgs(ushort volume)
        {
            _volume = volume;
        }

        public ushort volume
        {
            get
            {
                return _volume;
            }
        }
    }

    /// <summary>
    /// The remote device was notified of the volume.
    /// </summary>
    public class BtAvrcpVolumeNotifyCbEventArgs : EventArgs
    {
        internal BtAvrcpVolumeNotifyCbEventArgs()
        {
        }
    }
}
