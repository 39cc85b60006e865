/*
 * Shows a remote-control key guide toast, but only on devices whose sc_type feature value is a
 * member of SmartControllerType, only within 120 days of a first-show date kept in a cache file,
 * and only on every third call that passes those checks. Show asks AvailableToShow, which checks
 * the controller type, reads the cached date and advances the call counter. When that passes,
 * GetToastPopup maps the controller type to an image and a text resource and hands the new toast
 * to WidgetManager. The singleton registers for the "hide_toast" Vdb key when it is built,
 * OnChangeValue hides the image toast when that key arrives as true, and Dispose unregisters.
 */
using System;
using System.Globalization;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class RemoteKeyGuideView : IDisposable, IChangeValue
    {
        /// <summary>
        /// Created on the first read of Instance and then reused; building it is what registers the
        /// "hide_toast" listener.
        /// </summary>
        private static RemoteKeyGuideView instance;

        public static RemoteKeyGuideView Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RemoteKeyGuideView();
                }
                return instance;
            }
        }

        /// <summary>
        /// Values match the integer read from the sc_type feature config.
        /// IsValidSmartControllerType runs Enum.IsDefined over them, so only raw values 9 through
        /// 15 let the guide appear.
        /// </summary>
        private enum SmartControllerType
        {
            SYSTEM_INFO_SC_TYPE_WHITE_COMPACT = 9,
            SYSTEM_INFO_SC_TYPE_Y23_BLACK = 10,
            SYSTEM_INFO_SC_TYPE_Y23_BLACK_ENTRY = 11,
            SYSTEM_INFO_SC_TYPE_Y23_METAL = 12,
            SYSTEM_INFO_SC_TYPE_Y23_WHITE = 13,
            SYSTEM_INFO_SC_TYPE_Y23_BLACK_AOT = 14,
            SYSTEM_INFO_SC_TYPE_Y23_WHITE_AOT = 15,
        };

        enum ImageType
        {
            SETTINGS_REMOTE_KEY_GUIDE_BG,
            SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK,
            SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK_ENTRY,
            SETTINGS_REMOTE_KEY_GUIDE_ICON_METAL,
            SETTINGS_REMOTE_KEY_GUIDE_ICON_WHITE,
            SETTINGS_REMOTE_KEY_GUIDE_ICON_WHITE_COMPACT,
        };

        enum TextType
        {
            SETTINGS_REMOTE_KEY_GUIDE,
            SETTINGS_REMOTE_KEY_GUIDE_SC
        };

        /// <summary>
        /// Holds the date from the latest AvailableToShow call; it is null when the cache file is
        /// missing or can't be parsed.
        /// </summary>
        private DateTime? firstShowDate = null;
        /// <summary>
        /// Cache file that holds the first-show date as a single invariant-culture line.
        /// </summary>
        private readonly string DAYTIME_INFO_PATH = DB.PATH_DATA + ".dayTimeCache";
        /// <summary>
        /// Kept in memory only, so it starts again from zero whenever this object is created anew.
        /// It advances only on calls that pass both the type check and the date check.
        /// </summary>
        private int settingShowCount = 0;

        ToastPopup toast = null;

        private RemoteKeyGuideView()
        {
            Singleton<Vdb>.GetInstance().RegisterListener("hide_toast", this);
        }

        public void Dispose()
        {
            FSLogger.DebugC("Dispose");
            // Only drops the reference to the last toast built here; it neither hides nor disposes
            // that toast.
            toast = null;
            Singleton<Vdb>.GetInstance().UnregisterListener("hide_toast", this);
        }

        public void Show()
        {
            // Evaluating this has side effects: it may write the date file, and it advances the
            // counter once the type and date checks pass.
            if (AvailableToShow())
            {
                Singleton.Resolve<WidgetManager>().ShowToastPopup(GetToastPopup());
            }
        }

        private bool AvailableToShow()
        {
            if (!IsValidSmartControllerType())
            {
                return false;
            }

            // Re-read on every call, so a date saved by an earlier call is picked up here.
            firstShowDate = ReadFirstShowDate(DAYTIME_INFO_PATH);
            if (!IsValidDate(firstShowDate))
            {
                return false;
            }

            // The post-increment compares the old value. Qualifying calls 1, 4, 7… (counts 0, 3,
            // 6) show the toast, and the two calls between each of those are skipped.
            if (settingShowCount++ % 3 != 0)
            {
                return false;
            }

            FSLogger.InfoC("firstShowDate: %s1, settingShowCount: %d1", (settingShowCount - 1), firstShowDate?.ToString() ?? "null");
            return true;
        }

        private ToastPopup GetToastPopup()
        {
            // Item1 selects the image and Item2 the text resource.
            var type = GetSmartControllerType();

            string text = ResourceGUI.ResourceTts.Text(type.Item2);
            string bgImgPath = GetImage(ImageType.SETTINGS_REMOTE_KEY_GUIDE_BG);
            string imgPath = GetImage(type.Item1);

            // A new toast is built on every call and replaces the one held in the field.
            toast = new ToastPopup(text, ToastPopup.Type.IMAGE_TOP_TEXT_BOTTOM, ToastPopup.Position.BOTTOM);
            toast.SetImageUrl(imgPath);
            toast.SetBGImageUrl(bgImgPath);
            return toast;
        }

        /// <summary>
        /// Any failure is logged and returns null, such as a missing file, an empty first line or
        /// text that won't parse. IsValidDate treats null as no date recorded yet.
        /// </summary>
        private DateTime? ReadFirstShowDate(string path)
        {
            try
            {
                using (FSStreamReader reader = new FSStreamReader(path))
                {
                    return DateTime.Parse(reader.ReadLine(), CultureInfo.InvariantCulture);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception :%s1", e.Message);
                return null;
            }
        }

        /// <summary>
        /// With no stored date, the toast is allowed either way. Today is saved only when the
        /// current UTC year is at least 2000 plus TizenYear; for example, TizenYear "23" gives
        /// 2023, so a clock reading 2015 saves nothing. With a stored date, only calendar days
        /// count: 119 days after the first date still shows, and day 120 stops it.
        /// </summary>
        private bool IsValidDate(DateTime? startShowDate)
        {
            DateTime currentDate = DateTime.UtcNow;
            if (!startShowDate.HasValue)
            {
                // int.Parse is not caught here, so a non-numeric TizenYear throws out of Show.
                int INVALID_YEAR = 2000 + int.Parse(FSSystemProperty.TizenYear, CultureInfo.InvariantCulture);
                if (currentDate.Year < INVALID_YEAR)
                {
                    FSLogger.DebugC("startShowDate is null. Current year: %d1, (%s1)", currentDate.Year, currentDate.ToString());
                    return true;
                }
                else
                {
                    FSLogger.DebugC("Save startShowDate: %s1", currentDate.ToString());
                    SaveFirstShowDate(DAYTIME_INFO_PATH, currentDate);
                    return true;
                }
            }
            else
            {
                int totalDays = (currentDate.Date - startShowDate.Value.Date).Days;
                FSLogger.DebugC("startShowDate: %s1, endShowDate: %s2, total: %d1 days", startShowDate.ToString(), currentDate.ToString(), totalDays);
                return totalDays < 120;
            }
        }

        private void SaveFirstShowDate(string path, DateTime firstShowDate)
        {
            try
            {
                using (FSStreamWriter writer = new FSStreamWriter(path))
                {
                    // Written in the invariant culture so that ReadFirstShowDate's invariant parse
                    // can read it back. A failed write is only logged, so the next call again
                    // finds no date.
                    writer.WriteLine(firstShowDate.ToString(CultureInfo.InvariantCulture));
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception :%s1", e.Message);
            }
        }

        private (ImageType, ResourceGUI.ResourceTts.TextType) GetSmartControllerType()
        {
            // The raw config integer is cast without a check, and values outside the enum fall to
            // the default branch below. Of all the types, only WHITE_COMPACT gets the SC text.
            var type = (SmartControllerType)Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/sc_type");

            ImageType image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK;
            ResourceGUI.ResourceTts.TextType text = (type == SmartControllerType.SYSTEM_INFO_SC_TYPE_WHITE_COMPACT) ?
                                                        ResourceGUI.ResourceTts.TextType.SETTINGS_REMOTE_KEY_GUIDE_SC :
                                                        ResourceGUI.ResourceTts.TextType.SETTINGS_REMOTE_KEY_GUIDE;

            // Each AOT variant reuses the image of its base colour, and any unknown value gets the
            // black image.
            switch (type)
            {
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_WHITE_COMPACT:
                    image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_WHITE_COMPACT;
                    break;
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_Y23_BLACK:
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_Y23_BLACK_AOT:
                    image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK;
                    break;
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_Y23_BLACK_ENTRY:
                    image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK_ENTRY;
                    break;
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_Y23_METAL:
                    image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_METAL;
                    break;
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_Y23_WHITE:
                case SmartControllerType.SYSTEM_INFO_SC_TYPE_Y23_WHITE_AOT:
                    image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_WHITE;
                    break;
                default:
                    image = ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK;
                    break;
            }
            return (image, text);
        }

        /// <summary>
        /// Each image case builds a path under the remotekey folder of the settings package, using
        /// webp on Tizen Lite and svg otherwise. The default branch returns an empty string and can
        /// only be reached by values outside ImageType.
        /// </summary>
        private string GetImage(ImageType type)
        {
            string packageName = "com.quavilor.tv.coba.setting";

            switch (type)
            {
                case ImageType.SETTINGS_REMOTE_KEY_GUIDE_BG:
                    {
                        string extension = FSSystemProperty.IsTizenLite ? "webp" : "svg";
                        return ResourceUtility.GetResourcePath(
                                    packageName, "/remotekey/i_keyguide_bg." + extension);
                    }

                case ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK:
                    {
                        string extension = FSSystemProperty.IsTizenLite ? "webp" : "svg";
                        return ResourceUtility.GetResourcePath(
                                    packageName, "/remotekey/i_keyguide_remote_2023_black." + extension);
                    }
                case ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_BLACK_ENTRY:
                    {
                        string extension = FSSystemProperty.IsTizenLite ? "webp" : "svg";
                        return ResourceUtility.GetResourcePath(
                                    packageName, "/remotekey/i_keyguide_remote_2023_black_low." + extension);
                    }

                case ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_METAL:
                    {
                        string extension = FSSystemProperty.IsTizenLite ? "webp" : "svg";
                        return ResourceUtility.GetResourcePath(
                                    packageName, "/remotekey/i_keyguide_remote_2023_metal." + extension);
                    }

                case ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_WHITE:
                    {
                        string extension = FSSystemProperty.IsTizenLite ? "webp" : "svg";
                        return ResourceUtility.GetResourcePath(
                                    packageName, "/remotekey/i_keyguide_remote_2023_white." + extension);
                    }

                case ImageType.SETTINGS_REMOTE_KEY_GUIDE_ICON_WHITE_COMPACT:
                    {
                        string extension = FSSystemProperty.IsTizenLite ? "webp" : "svg";
                        return ResourceUtility.GetResourcePath(
                                    packageName, "/remotekey/i_keyguide_remote_2022_freestyle_monitor." + extension);
                    }
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", FSLogger.GetEnumName(type));
                    return "";
            }
        }

        private bool IsValidSmartControllerType()
        {
            // Reads sc_type from config on its own, apart from the read done in
            // GetSmartControllerType.
            return Enum.IsDefined(typeof(SmartControllerType), (SmartControllerType)Tizen.TV.System.Config.system_info.GetCustomInt("com.quavilor/featureconf/sc_type"));
        }

        /// <summary>
        /// The typed-key overloads do nothing; only the string-key notification is handled.
        /// </summary>
        public void OnChangeValue(Vdb.StringKey key, string value)
        {
        }

        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {
        }

        /// <summary>
        /// The value has to be a boxed bool that is true; false or any other type is ignored. The
        /// hide goes through WidgetManager and not through the toast field.
        /// </summary>
        public void OnChangeValue(string key, object value)
        {
            if (key == "hide_toast")
            {
                bool hideToast = value is bool b && b;
                if (hideToast)
                {
                    Singleton.Resolve<WidgetManager>().HideImageToastPopup();
                }
            }
        }
    }
}
