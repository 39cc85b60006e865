/*
 * Resolves file paths inside the app's resource directory through UIConfig.ResourceUtility, either
 * from a raw relative path or from a Resources member. For a Resources member, the relative path
 * comes from its StringValue attribute. RegisterCustomColorChip loads the app's color chip table
 * from the resolved path. Config reads the rotation state from vconf to decide whether the screen
 * is in portrait.
 */
using System;
using Tizen.TV.System;
using UIConfig = Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.App.ChannelList.Common
{
    /// <summary>
    /// Attaches a relative resource path to an enum field; GetResourcePath reads it back by
    /// reflection.
    /// </summary>
    internal class StringValue: Attribute
    {
        private readonly string value;

        public StringValue(string value)
        {
            this.value = value;
        }

        public string Value
        {
            get { return value; }
        }
    }

    public class CLResourceUtility
    {
        const string AppChannelList = "com.quavilor.tv.channel-list";

        /// <summary>
        /// Looks up the enum field named by value.ToString() and resolves its attribute path; for
        /// ColorChips that is the json path on the member. If the member has no attribute, an empty
        /// relative path is resolved. If the value is not a defined member, GetField returns null
        /// and the attribute lookup throws.
        /// </summary>
        public static string GetResourcePath(Resources value)
        {
            Logger.Debug($"value={value}");
            var ret = string.Empty;
            Type type = value.GetType();
            var fieldInfo = type.GetField(value.ToString());

            StringValue[] attribs = fieldInfo.GetCustomAttributes(
              typeof(StringValue), false) as StringValue[];
            if (attribs != null && attribs.Length > 0)
            {
                ret = attribs[0].Value ?? "";
            }
            return UIConfig.ResourceUtility.GetResourcePath(AppChannelList, ret);
        }

        public static string GetResourcePath(string file)
        {
            // The path is resolved twice, once for the log line and once for the return value.
            Logger.Debug("file=" + file + " => " + UIConfig.ResourceUtility.GetResourcePath(AppChannelList, file));
            return UIConfig.ResourceUtility.GetResourcePath(AppChannelList, file);
        }

        public static void RegisterCustomColorChip()
        {
            UIConfig.ColorChipTable.Instance.UpdateColorChipTable(CLResourceUtility.GetResourcePath(CLResourceUtility.Resources.ColorChips));
        }

        public enum Resources
        {
            [StringValue("colorchip/CHLISTCustom_ColorTable.json")]
            ColorChips,
        }
    }

    public class Config
    {
        static readonly string VCONF_KEY_ONSCREEN_MENU_ORIENTATION =
            "db/menu/onscreendisplay/display_orientation/onscreen_menu_orientation";

        static readonly string VCONF_KEY_ROTATION_STATE =
            "db/sysman/rotation_state";

        /// <summary>
        /// Returns true only when the stored rotation state is 2 or 4; every other value, including
        /// the initial 0, gives false.
        /// </summary>
        public static bool IsPortrait()
        {
            int nRotationState = 0;

            Vconf.GetInt(VCONF_KEY_ROTATION_STATE, out nRotationState);
            Logger.Debug($"{VCONF_KEY_ROTATION_STATE} = {nRotationState}");

            if (nRotationState == 2 || nRotationState == 4)
            {
                return true;
            }

            return false;
        }
    }
}
