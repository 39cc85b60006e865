/*
 * Holds one channel entry as shown in the remote's channel lists: its number, name, service
 * identity, source, logo and whether it came from the most-watched list.
 */
using Tizen.TV.Broadcast.TVService.Types;

namespace Com.Quavilor.TV.VirtualRemote
{
    public class ChannelData
    {
        public int ChMajor = 0;
        /// <summary>
        /// A negative minor means there is no minor number, so duplicate checks compare only the
        /// major number.
        /// </summary>
        public int ChMinor = -1;
        public string Tts = null;
        public string ChMajorStr = null;
        public string ChNumber = null;
        public string ChName = null;
        public int IsDigital = 0;
        public string ServiceID = null;
        public string Source = null;
        public string SrcType = null;
        public string IconUrl = null;
        public string Title = null;
        public string SubTitle = null;
        public string ActionData = null;
        public ChannelType chType = ChannelType.Unknown;
        public bool IsMostChannel = false;
 
    }
}
