/*
 * Turns one large TextType enum into display strings for picture modes, dialogs, terms prompts,
 * network states and setup guidance. Almost every member maps to a fixed resource key passed to
 * ResourceHelper.Text, so the result follows the current menu language. A few cases return literal
 * or composed text instead. The class is stateless, and each call resolves its key again through
 * ResourceHelper.
 */
namespace Tizen.TV.Service.CoBA.Core
{
    internal class ResourceCommon
    {
        /// <summary>
        /// Each call performs a fresh lookup, so a change of menu language appears on the next call
        /// without any reset here.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                // MIX Picture Mode
                case TextType.FilmMaker:
                    // This is the only case that returns a fixed literal, so it stays the same in
                    // every language.
                    return "FILMMAKER MODE";
                case TextType.Intelligent:
                    // These three picture modes use keys from the settings resource group, while
                    // the modes below use common keys.
                    return ResourceHelper.Text("TV_SID_SETTINGS_ADAPTIVE_PIC");
                case TextType.RetailBright:
                    return ResourceHelper.Text("TV_SID_SETTINGS_RETAILE_BRIGHT");
                case TextType.RetailDark:
                    return ResourceHelper.Text("TV_SID_SETTINGS_RETAILE_DARK");

                // COM Picture Mode
                case TextType.Dynamic:
                    // Dynamic through HdrPlus map to picture-mode names; HdrPlus uses a
                    // TV-specific key rather than a common one.
                    return ResourceHelper.Text("COM_SID_DYNAMIC");
                case TextType.Standard:
                    return ResourceHelper.Text("COM_SID_STANDARD_KR_PICTURE_MALEID");
                case TextType.Natural:
                    return ResourceHelper.Text("COM_SID_NATURAL");
                case TextType.Movie:
                    return ResourceHelper.Text("COM_SID_MOVIE");
                case TextType.Game:
                    return ResourceHelper.Text("COM_SID_GAME");
                case TextType.HdrPlus:
                    return ResourceHelper.Text("TV_SID_HDR_PLUS");

                // Unknown uses the same key that ResourceBaseComponent.MessageBoxContent
                // substitutes for a null title.
                case TextType.Unknown:
                    return ResourceHelper.Text("SID_UNKNOWN");
                case TextType.Error:
                    return ResourceHelper.Text("COM_SID_ERROR");
                case TextType.TroubleShoot:
                    return ResourceHelper.Text("TV_SID_TROUBLESHOOT");
                case TextType.Cancel:
                    return ResourceHelper.Text("UID_CANCEL");
                case TextType.Information:
                    return ResourceHelper.Text("TV_SID_EDEN_INFORMATION_SINGULAR");
                case TextType.DrmWarning:
                    // The localized format string receives "Smart Hub" as its argument, so the
                    // product name is inserted untranslated into the translated sentence.
                    return string.Format(ResourceHelper.Text("TV_SID_EDEN_MIX_UPDATING_WAIT_UNTIL"), "Smart Hub");
                case TextType.Ok:
                    return ResourceHelper.Text("COM_SID_OK");
                case TextType.TermAndPolish:
                    return ResourceHelper.Text("COM_TV_TERMS_AND_CONDITIONS");
                case TextType.AgreeTerms:
                    return ResourceHelper.Text("TV_SID_AGREE_TERMS_CONDITIONS_FEATURE_NOW");
                case TextType.NoLongerAvailableMix:
                    return ResourceHelper.Text("TV_SID_MIX_TERMINATED_NO_LONGER_AVAIL");
                case TextType.ConfirmDelete:
                    return ResourceHelper.Text("COM_TV_SID_DO_YOU_WANT_TO_DELETE_THE_SELECTED_ITEMS");
                case TextType.Yes:
                    return ResourceHelper.Text("COM_TV_SID_YES");
                case TextType.No:
                    return ResourceHelper.Text("COM_TV_SID_NO");
                case TextType.UpdateingTryAgain:
                    return ResourceHelper.Text("COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB");
                // These four members are named after their resource keys and map one-to-one to
                // them.
                case TextType.COM_SID_UPDATE:
                    return ResourceHelper.Text("COM_SID_UPDATE");
                case TextType.COM_SID_TERMS_AND_CONDITIONS_UPDATED_OK_FESURES_SERVICE:
                    return ResourceHelper.Text("COM_SID_TERMS_AND_CONDITIONS_UPDATED_OK_FESURES_SERVICE");
                case TextType.TV_SID_EDEN_1_TERM_BEEN_UPDATED:
                    return ResourceHelper.Text("TV_SID_EDEN_1_TERM_BEEN_UPDATED");
                case TextType.TV_SID_EDEN_MIX_TERMS_UPDATED:
                    return ResourceHelper.Text("TV_SID_EDEN_MIX_TERMS_UPDATED");
                // ClearAll and Remove use keys from a different resource group than PopupRemove,
                // so the two remove labels can differ in wording.
                case TextType.ClearAll:
                    return ResourceHelper.Text("COM_IDWS_MOIP_CLEAR_ALL");
                case TextType.Remove:
                    return ResourceHelper.Text("IDWS_MOIP_SKYPE_REMOVE_KR_LIST");
                // PopupRemove uses the same key as the BtnRemove label in ResourceBaseComponent.
                case TextType.PopupRemove:
                    return ResourceHelper.Text("UID_REMOVE");
                case TextType.RemoveMessage:
                    return ResourceHelper.Text("TV_SID_MIX_REMOVE_FROM_THIS_LIST_KR_16");
                case TextType.RemoveAllTitle:
                    return ResourceHelper.Text("COM_IDS_3D_DELETE_ALL_FILE_V2");
                case TextType.RemoveAllMessage:
                    return ResourceHelper.Text("COM_TV_SID_DO_YOU_WANT_TO_REMOVE_ALL_ITEMS_FROM_THIS_LIST");
                // Both separators use text-to-speech keys, so they give spoken words for the dash
                // or dot in a channel number rather than the symbol itself.
                case TextType.ChannelSeparatorDash:
                    return ResourceHelper.Text("TV_SID_DASH_TTS");
                case TextType.ChannelSeparatorDot:
                    return ResourceHelper.Text("TV_SID_DOT_TTS");
                // NetworkError through Connected cover network status and guidance messages, each
                // mapped to its own key.
                case TextType.NetworkError:
                    return ResourceHelper.Text("TV_SID_FRAMETV_NETWORK_ERROR");
                case TextType.UnableConnectNW:
                    return ResourceHelper.Text("TV_SID_CBJAN_UNABLE_CONNECT_NW_TROUBLESHOOT_CONNECTION");
                case TextType.Connect:
                    return ResourceHelper.Text("COM_TV_SID_CONNECT");
                case TextType.NoWifiConnection:
                    return ResourceHelper.Text("TV_SID_CBJAN_NO_WIFI_CONNECTION");
                case TextType.ConectWifi:
                    return ResourceHelper.Text("COM_SID_TV_CONNECT_WIFI_CONNECTION_CONNECT_WIFI_NETWORK_KR_PRINCIPLE");
                case TextType.NoNetworkConnection:
                    return ResourceHelper.Text("TV_SID_PRINCIPLE_CBJAN_NO_NETWORK_CONNECTION");
                case TextType.NoNetworkSettings:
                    return ResourceHelper.Text("TV_SID_NW_NO_NETWORK_CONNECTION_SETTINGS");
                case TextType.WIFIConnecting:
                    return ResourceHelper.Text("TV_SID_CBJAN_CONNECTING_WIFI_NW");
                case TextType.Connected:
                    return ResourceHelper.Text("TV_SID_CONNECTED_POINT");

                // Eco uses a key from the picture settings group even though it appears outside
                // the picture-mode block.
                case TextType.Eco:
                    return ResourceHelper.Text("COM_SID_PIC_CCDEC_ECO");

                // These five members supply setup and account guidance texts.
                case TextType.CanUseSmartFeatures:
                    return ResourceHelper.Text("TV_SID_ACCOUNT_CDMAR_USE_SMART_FEATURES_CHOOSING_SETTINGS");
                case TextType.ContentSmartHub:
                    return ResourceHelper.Text("COM_SID_OOBE_CDMAR_GUIDE_MSG_SMART_HUB_SETUP_PAGE");
                case TextType.AppAvailMsg:
                    return ResourceHelper.Text("TV_SID_ACCOUNT_CDAPR_APP_AVAIL_CHANGE_DEPENDING_ON_COUNTRY_REGION_MSG");
                case TextType.GetServicesFeatures:
                    return ResourceHelper.Text("COM_SID_OOBE_CDMAR_GET_VARIETY_SERVICE_QUAVILOR_ACCOUNT");
                case TextType.StartSetup:
                    return ResourceHelper.Text("COM_SID_OOBE_CDMAR_START_SETUP");

                // Every declared member has a case, so this runs only for an out-of-range cast,
                // for example (TextType)99 returns "Wrong Type:99".
                default:
                    return "Wrong Type:" + type.ToString();
            }
        }

        /// <summary>
        /// Implicit values run from 0 (Dynamic) to 50 (StartSetup) in declaration order. Inserting
        /// a member shifts every later value, which matters wherever the number is stored or cast.
        /// </summary>
        public enum TextType
        {
            // Common
            Dynamic,
            Standard,
            Natural,
            Movie,
            Game,
            HdrPlus,
            FilmMaker,

            Intelligent,
            RetailBright,
            RetailDark,
            Unknown,
            Error,
            TroubleShoot,
            Cancel,
            Information,
            DrmWarning,
            Ok,
            TermAndPolish,
            AgreeTerms,
            NoLongerAvailableMix,
            ConfirmDelete,
            Yes,
            No,
            UpdateingTryAgain,
            /// <summary>
            /// These members reuse their resource keys as enum names, unlike the descriptive names
            /// above.
            /// </summary>
            COM_SID_UPDATE,
            COM_SID_TERMS_AND_CONDITIONS_UPDATED_OK_FESURES_SERVICE,
            TV_SID_EDEN_1_TERM_BEEN_UPDATED,
            TV_SID_EDEN_MIX_TERMS_UPDATED,
            ClearAll,
            Remove,
            PopupRemove,
            RemoveMessage,
            RemoveAllTitle,
            RemoveAllMessage,
            ChannelSeparatorDash,
            ChannelSeparatorDot,
            NetworkError,
            UnableConnectNW,
            Connect,
            NoWifiConnection,
            ConectWifi,
            NoNetworkConnection,
            NoNetworkSettings,
            WIFIConnecting,
            Connected,
            Eco,
            CanUseSmartFeatures,
            ContentSmartHub,
            AppAvailMsg,
            GetServicesFeatures,
            StartSetup
        }
    }
}
