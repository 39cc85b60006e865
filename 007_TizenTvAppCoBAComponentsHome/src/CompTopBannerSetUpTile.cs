/*
 * Builds the setup top-banner tile: a component that owns a single element and refreshes it on a
 * repeating timer, plus an element that serializes the banner layout to JSON. When the element is
 * built, it reads two device feature flags once and keeps whether both are on. Each Update then
 * picks the next subtitle from one of four lists, chosen by that result and by whether account
 * sign-in is mandatory. A counter advances on each call so the subtitle cycles through the chosen
 * list. The component starts its timer in Run, refreshes on each tick, stops the timer in OnExit
 * and opens the disclaimer flow when selected.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;
using Tizen.TV.System.Config;

namespace Tizen.Tv.App.CoBA.Components.Home
{
    public class CompTopBannerSetUpTileElement : Element
    {
        /// <summary>
        /// Feature-configuration keys read as custom booleans by CheckSupportFunction; both must be
        /// true for the supported subtitle lists to be used.
        /// </summary>
        private static readonly string FMS_SMARTTHINGS_SUPPORT = "com.quavilor/featureconf/digitalbutler.support";
        private static readonly string FMS_VOICE_SUPPORT = "com.quavilor/featureconf/voice.voice_recognition_support";
        /// <summary>
        /// Set once in the constructor and never re-read, so a later flag change shows only in a
        /// newly built element.
        /// </summary>
        private bool supportFunction = false;
        /// <summary>
        /// Rotation counter shared by all four lists; it grows by one per Update and is wrapped to
        /// zero long before int overflow.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// Lengths of the matching arrays below, used as the modulus; each must equal its array's
        /// length, or indexing runs out of range or skips entries.
        /// </summary>
        private enum NUMOFSUB
        {
            OTHER = 2,
            SUPPORT = 3,
            ACCOUNT_OTHER = 2,
            ACCOUNT_SUPPORT = 3
        }
        private ResourceTopBanner.TextType[] others = { ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_NONE_1, ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_NONE_2 };
        private ResourceTopBanner.TextType[] support = {ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_SMARTHINGS, ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_BIXBY, ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_ALL};
        private ResourceTopBanner.TextType[] account_others = { ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_NONE_1, ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_NONE_2 };
        private ResourceTopBanner.TextType[] account_support = { ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_SMARTHINGS, ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_BIXBY, ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE_SUPPORT_ALL };
        public CompTopBannerSetUpTileElement(Entity parent) : base(parent)
        {
            supportFunction = CheckSupportFunction();
        }
        public override void Update()
        {
            string message = null;
            if (supportFunction)
            {
                // Example: with both flags on, sign-in not mandatory and index 4, 4 % 3 = 1 picks
                // the second support entry, and index then becomes 5.
                if(FSSystemProperty.IsAccoutSignInMandatory)
                {
                    message = ResourceTopBanner.Text(account_support[index % (uint)NUMOFSUB.ACCOUNT_SUPPORT]);
                }
                else
                {
                    message = ResourceTopBanner.Text(support[index % (uint)NUMOFSUB.SUPPORT]);
                }
                ++index;
            }
            else
            {
                if(FSSystemProperty.IsAccoutSignInMandatory)
                {
                    message = ResourceTopBanner.Text(account_others[index % (uint)NUMOFSUB.ACCOUNT_OTHER]);
                }
                else
                {
                    message = ResourceTopBanner.Text(others[index % (uint)NUMOFSUB.OTHER]);
                }
                ++index;
            }

            // Resetting at one billion keeps index below int.MaxValue, at the cost of one jump in
            // the rotation order at that point.
            if(index > 1000000000)
            {
                index = 0;
            }

            // Mandatory sign-in uses the account layout, where the rotating text is the only
            // subtitle and right-to-left image variants are added. Otherwise the setup layout
            // shows a fixed subtitle, with the rotating text in subtitle2.
            if (FSSystemProperty.IsAccoutSignInMandatory)
            {
                UIJson = new JObject
                {
                    { "type", "TopBannerAccountView" },
                    { "focused_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.TOP_BANNER_FOCUSED_BG_IMAGE)},
                    { "title", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_TITLE)},
                    { "subtitle", message},
                    { "extension", new JObject {
                        { "btn_text", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_BUTTON_TEXT_SETUP)},
                        { "guide_text", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_GUIDE_TEXT_SET_UP)},
                        { "wide_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.TOP_BANNER_SETTING_12_BY_5_BACKGROUND)},
                        { "portrait_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.TOP_BANNER_SETTING_4_BY_5_BACKGROUND)},
                        { "rtl_focused_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.RTL_TOP_BANNER_FOCUSED_BG_IMAGE)},
                        { "rtl_wide_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.RTL_TOP_BANNER_SETTING_12_BY_5_BACKGROUND)},
                        { "rtl_portrait_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.RTL_TOP_BANNER_SETTING_4_BY_5_BACKGROUND)}
                } } }.ToString();
            }
            else
            {
                UIJson = new JObject
                {
                    { "type", "TopBannerSetupView" },
                    { "focused_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.TOP_BANNER_FOCUSED_BG_IMAGE)},
                    { "title", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_TITLE)},
                    { "subtitle", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_SUBTITLE)},
                    { "subtitle2", message},
                    { "extension", new JObject {
                        { "btn_text", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_BUTTON_TEXT_SETUP)},
                        { "guide_text", ResourceTopBanner.Text(ResourceTopBanner.TextType.TOP_BANNER_GUIDE_TEXT_SET_UP)},
                        { "portrait_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.TOP_BANNER_SETTING_4_BY_5_BACKGROUND)},
                        { "wide_bg_icon", ResourceTopBanner.Image(ResourceTopBanner.ImageType.TOP_BANNER_SETTING_12_BY_5_BACKGROUND)}
                } } }.ToString();
            }

            FSLogger.DebugC(UIJson);
        }
        /// <summary>
        /// Reads both flags inside a CheckTime scope and logs each as T or F. Returns true only
        /// when both are set.
        /// </summary>
        private bool CheckSupportFunction()
        {
            bool isSmartThings = false;
            bool isBixby = false;
            using (new CheckTime("CheckSupportFunction")) {
                isSmartThings = system_info.GetCustomBoolean(FMS_SMARTTHINGS_SUPPORT);
                isBixby = system_info.GetCustomBoolean(FMS_VOICE_SUPPORT);
            }

            FSLogger.ErrorC("smartthings: %s1, voice: %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, isSmartThings? "T": "F", isBixby ? "T" : "F");
            return isSmartThings && isBixby;
        }
    }
    public class CompTopBannerSetUpTile : Component, ITimer
    {
        public static readonly string CLASS_ID = "d/topbanner.setup";
        private static readonly uint TIMER_DELAY = 10000u;
        private CSTimer timer = null;

        public CompTopBannerSetUpTile(Component parent, string instanceId)
          : base(parent, CLASS_ID, instanceId)
        {
            // Exactly one element, also made current, so every update and selection concerns this
            // banner.
            Elements = new Element[] { new CompTopBannerSetUpTileElement(this)};
            CurrentElement = Elements[0];
        }
        /// <summary>
        /// Factory that hides the base Alloc and returns a new tile for the given parent and
        /// instance id.
        /// </summary>
        public new static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerSetUpTile(parent, instanceId);
        }
        public override void OnExit()
        {
            base.OnExit();
            FSLogger.DebugC("");
            // The null-conditional stop covers OnExit without a prior Run, and clearing the field
            // drops the reference to this handler.
            timer?.Stop(true);
            timer = null;
        }
        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            // Each Run call creates a fresh timer and registers this component as its handler
            // before starting it.
            timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
            timer.SetHandler(this);
            timer.Start();
        }
        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // Selecting the tile opens the disclaimer flow with its setup launch type.
            Singleton<Disclaimer>.GetInstance().Launch(Disclaimer.LaunchType.SmartHubSetup);
        }

        public bool OnTimer()
        {
            // Refreshes the elements and then the shown item on every tick. Nothing here stops the
            // timer; that happens only in OnExit.
            UpdateElements();
            UpdateItem();
            return true;
        }
    }
}
