/*
 * Supplies the panel-key on-screen display with per-model data: how many buttons to show, each
 * button's name, icon and text, layout sizes, the spoken item count, and which source-switching
 * helper to call. The model is decided once, when the lazily created singleton is first built, and
 * stored in a static field that every other method switches on. Callers get Instance, ask
 * GetOSDItemNumber for the count, then call GetViewButton for each index below it.
 */
using PanelKeyApp.Views.Component;
using PanelKeyAppTextResource;
using Tizen.NUI;
using Tizen.NUI.Accessibility;
using Tizen.System;

using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;


namespace PanelKeyApp.Views
{
    class OneWayOSDProvider
    {
        public enum osd_rect_type
        {
            BUTTON_AREA_LAYOUT_WIDTH,
            DIVID_LAYOUT_PADDING_LEFT,
            DIVID_LAYOUT_PADDING_RIGHT,
        }

        /// <summary>
        /// Rows are indexed by the model value and columns by osd_rect_type; for example the
        /// signage model (1) with DIVID_LAYOUT_PADDING_LEFT (1) reads 5, while the common TV model
        /// (0) reads 9.
        /// </summary>
        private readonly int[,] osd_rect_value = new int[,]
        {
            {  117,  9,  8 },
            {  109,  5,  4 },
        };

        /// <summary>
        /// This array and the two after it run in parallel: entry i of each describes the same
        /// button, so all three must keep the same length and order.
        /// </summary>
        private readonly string[] BTN_NAME_ARRAY = new string[] {
            "power", "channelUp", "channelDown", "volumeUp", "volumeDown", "source"
        };

        private readonly string[] BTN_TEXT_ARRAY = new string[] {
            Resources.COM_TV_SID_CMD_POWER_OFF,
            Resources.TV_SID_BUTTON_CHANNEL_UP_KR_UP,
            Resources.TV_SID_BUTTON_CHANNEL_DOWN_KR_DOWN,
            Resources.TV_SID_BUTTON_VOLUME_UP_KR_ONE,
            Resources.TV_SID_BUTTON_VOLUME_DOWN_KR_ONE,
            Resources.SID_SOURCE_KR_EXT
        };

        private readonly string[] ICON_IMG_RESOURCE_ARRAY = new string[] {
            Resource.LocalPowerIcon, Resource.LocalChUpIcon, Resource.LocalChDownIcon,
            Resource.LocalVolUpIcon, Resource.LocalVolDownIcon, Resource.LocalSourceIcon
        };

        /// <summary>
        /// Signage version of the three parallel arrays, holding only the power and source buttons
        /// at indexes 0 and 1.
        /// </summary>
        private readonly string[] SIGNAGE_BTN_NAME_ARRAY = new string[] {
            "power", "source"
        };

        private readonly string[] SIGNAGE_BTN_TEXT_ARRAY = new string[] {
            Resources.COM_TV_SID_CMD_POWER_OFF,
            Resources.SID_SOURCE_KR_EXT,
        };

        private readonly string[] SIGNAGE_ICON_IMG_RESOURCE_ARRAY = new string[] {
            Resource.LocalPowerIcon,  Resource.LocalSourceIcon
        };


        private enum model_type
        {
            COMMON_TV,
            SIGNAGE,
            SERO,
            SMART_MONITOR
        }

        /// <summary>
        /// Static and set only by the constructor, so it stays COMMON_TV until Instance is first
        /// read; no code here assigns any value other than COMMON_TV or SIGNAGE.
        /// </summary>
        private static model_type model = model_type.COMMON_TV;
        private static OneWayOSDProvider instance = null;

        private OneWayOSDProvider()
        {
            Logger.Info("OneWayOSDProvider construct");

            if (SystemConfig.IsSignageModel)
            {
                model = model_type.SIGNAGE;
            }
        }

        ~OneWayOSDProvider()
        {
            Logger.Info("OneWayOSDProvider destruct");
        }

        /// <summary>
        /// Builds the instance on first read and returns that same object afterwards; the null
        /// check takes no lock.
        /// </summary>
        public static OneWayOSDProvider Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new OneWayOSDProvider();
                }
                return instance;
            }
        }

        public int GetOSDItemNumber()
        {
            switch (model)
            {
                case model_type.SIGNAGE:
                    return 2;
                default:
                    return 6;
            }
        }

        /// <summary>
        /// The index i must be below GetOSDItemNumber for the current model, because it reads
        /// straight from that model's parallel arrays. Both branches pass the same numeric
        /// arguments and the same 18 by 14 unit size.
        /// </summary>
        public ViewButton GetViewButton(int i)
        {
            ViewButton view_button = null;
            switch (model)
            {
                case model_type.SIGNAGE:
                    view_button = new ViewButton(SIGNAGE_BTN_NAME_ARRAY[i], SIGNAGE_ICON_IMG_RESOURCE_ARRAY[i], SIGNAGE_BTN_TEXT_ARRAY[i], 17, 4)
                    {
                        UnitSize = new UnitSize(18, 14)
                    };
                    break;
                default:
                    view_button = new ViewButton(BTN_NAME_ARRAY[i], ICON_IMG_RESOURCE_ARRAY[i], BTN_TEXT_ARRAY[i], 17, 4)
                    {
                        UnitSize = new UnitSize(18, 14)
                    };
                    break;
            }
            return view_button;

        }

        public int GetOSDRectValue(osd_rect_type type)
        {
            return osd_rect_value[(int)model, (int)type];
        }

        /// <summary>
        /// Returns the spoken item-count string, matching the 2 or 6 buttons reported by
        /// GetOSDItemNumber.
        /// </summary>
        public string GetTTSNumberItemText()
        {
            string text = null;
            switch (model)
            {
                case model_type.SIGNAGE:
                    text = Resources.TV_SID_IME_TWO_ITEMS;
                    break;
                default:
                    text = Resources.TV_SID_SIX_ITEMS;
                    break;
            }
            return text;
        }

        public void HandleSourceSwitch()
        {
            // Source switching is skipped entirely while the system is resetting.
            if (SystemConfig.IsSystemResetting)
            {
                Logger.Info("System resetting, no source switch!");
                return;
            }

            switch (model)
            {
                // Available sources are refreshed before the switch so that it picks from the
                // current list; signage models go through EpSourceUtil instead.
                default:
                    SourceUtil.Instance.UpdateAvailableSource();
                    SourceUtil.Instance.SwitchSource();
                    break;

                case model_type.SIGNAGE:
                    EpSourceUtil.Instance.UpdateAvailableSource();
                    EpSourceUtil.Instance.SwitchSource();
                    break;
            }
        }

    }
}
