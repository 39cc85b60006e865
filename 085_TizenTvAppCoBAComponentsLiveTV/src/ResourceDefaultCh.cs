/*
 * Builds the JSON string for a LiveTV default-channel preview tile and maps a few text identifiers
 * to localized strings. A caller fills a UIDataDefaultCh with channel number parts, an optional
 * name and logo path, and the service mode and channel type. GenerateDefaultCh formats the number
 * through the ChannelInfo singleton, picks the title, subtitle and icons, fills the ExtDefaultCh
 * extension and serializes the result.
 */
using System;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class ExtDefaultCh
    {
        public string channel_name = null;
        /// <summary>
        /// GenerateDefaultCh never sets this, so each tile it builds keeps this default.
        /// </summary>
        public int width = 163; //FHDSCALE(163)
    }

    public class UIDataDefaultCh
    {
        public int ChMajor = 0;
        public int ChMinor = 0;
        public string ChName = null;//? can be or not
        public string ChLogoPath = null; //? can be or not
        /// <summary>
        /// Both enum fields start as -1 cast to the enum, and GenerateDefaultCh passes them
        /// unchanged to ChannelNumberString if the caller never sets them.
        /// </summary>
        public Tizen.TV.Broadcast.TVService.Types.ServiceMode ServiceMode = (Tizen.TV.Broadcast.TVService.Types.ServiceMode)(-1);
        public Tizen.TV.Broadcast.TVService.Types.ChannelType ChannelType = (Tizen.TV.Broadcast.TVService.Types.ChannelType)(-1);
    }

    public static class ResourceDefaultCh
    {
        public enum TextType
        {
            RemoveItemInList,
            Delete,
            Cancel,
            Remove,
            WantToRemoveChannel,
        }

        /// <summary>
        /// Each member is looked up by its resource key through ResourceHelper. Any value outside
        /// the listed members returns an empty string, not null.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.RemoveItemInList:
                    return ResourceHelper.Text("IDWS_MOIP_SKYPE_REMOVE_KR_LIST");
                case TextType.Delete:
                    return ResourceHelper.Text("SID_DELETE");
                case TextType.Cancel:
                    return ResourceHelper.Text("UID_CANCEL");
                case TextType.Remove:
                    return ResourceHelper.Text("UID_REMOVE");
                case TextType.WantToRemoveChannel:
                    return ResourceHelper.Text("TV_SID_MIX_SURE_WANT_TO_REMOVE_CHANNEL");
                default:
                    return "";
            }
        }

        /// <summary>
        /// Returns null for null input; otherwise returns whatever UIJson.ToJson produces.
        /// </summary>
        public static string GenerateDefaultCh(UIDataDefaultCh defaultChData)
        {
            if (defaultChData == null)
            {
                return null;
            }

            UIJson<ExtDefaultCh> uiJson = new UIJson<ExtDefaultCh>("LiveTVDefaultChPreview");
            string chNumberText = Singleton<ChannelInfo>.GetInstance().ChannelNumberString(defaultChData.ServiceMode, defaultChData.ChannelType, defaultChData.ChMajor, defaultChData.ChMinor);
            FSLogger.Debug("chNumberText: " + chNumberText);

            // With no name, the formatted number becomes the title and no subtitle is set. With a
            // name such as "News", the title is "News" and the number moves to the subtitle.
            if (defaultChData.ChName == null || defaultChData.ChName.Equals(""))
            {
                uiJson.title = chNumberText;
            }
            else
            {
                uiJson.title = defaultChData.ChName;
                uiJson.subtitle = chNumberText;
            }

            // Only null is checked, so an empty logo path still takes this branch. A logo is used
            // for both focus states and clears channel_name; without one, the major number is sent
            // as text, for example ChMajor 7 gives "7".
            if (defaultChData.ChLogoPath != null)
            {
                uiJson.focused_icon = defaultChData.ChLogoPath;
                uiJson.unfocused_icon = defaultChData.ChLogoPath;
                uiJson.extension.channel_name = "";
            }
            else
            {
                uiJson.extension.channel_name = defaultChData.ChMajor.ToString();
            }

            return uiJson.ToJson();
        }
    }
}
