/*
 * Builds the setup tile shown until the disclaimer is agreed. Its element reads two feature flags
 * once at construction. If both are set, its second subtitle cycles through three function texts;
 * otherwise it cycles through two other texts. Each Update moves to the next text. A 10-second
 * timer on the tile refreshes the element and the item on every tick, which drives the rotation.
 * Selecting the tile launches the SmartHub setup disclaimer unless Valsalin.ShowPopup returns
 * true.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using static Tizen.Tv.App.FirstScreen.ResourceCSFS;

namespace Tizen.Tv.App.FirstScreen
{
    public class CompTopBannerSetUpTileElement : Element
    {
        /// <summary>
        /// These values are both the array lengths below and the modulus used to index them in
        /// Update.
        /// </summary>
        private enum NUMOFSUB
        {
            OTHER = 2,
            SUPPORT = 3
        }

        /// <summary>
        /// Fixed at construction, so later changes to the feature flags are not picked up by this
        /// element.
        /// </summary>
        private bool supportFunction = false;
        /// <summary>
        /// Counts Update calls. Its remainder picks the subtitle, and it is reset far below
        /// int.MaxValue.
        /// </summary>
        private int index = 0;

        private TextType[] others = new TextType[(int)NUMOFSUB.OTHER]
        {
            TextType.TOPBANNER_SETUP_SUBTITLE_OTHER_SUB_1,
            TextType.TOPBANNER_SETUP_SUBTITLE_OTHER_SUB_2,
        };

        private TextType[] support = new TextType[(int)NUMOFSUB.SUPPORT]
        {
            TextType.TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_1,
            TextType.TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_2,
            TextType.TOPBANNER_SETUP_SUBTITLE_FUNCTION_SUB_3,
        };

        private static readonly string FMS_SMARTTHINGS_SUPPORT = "com.quavilor/featureconf/digitalbutler.support";
        private static readonly string FMS_VOICE_SUPPORT = "com.quavilor/featureconf/voice.voice_recognition_support";

        public CompTopBannerSetUpTileElement(Entity parent) : base(parent)
        {
            supportFunction = CheckSupportFunction();
        }

        public override void Update()
        {
            string text = null;
            if (supportFunction)
            {
                // Example with supportFunction true: index 0, 1, 2, 3 gives SUB_1, SUB_2, SUB_3,
                // then SUB_1 again. In the other branch, index 0, 1, 2 gives SUB_1, SUB_2, SUB_1.
                text = Text(support[index % (int)NUMOFSUB.SUPPORT]);
                index++;
            }
            else
            {
                text = Text(others[index % (int)NUMOFSUB.OTHER]);
                index++;
            }

            // The reset keeps the ever-growing counter from reaching int overflow.
            if (index > 1000000000)
            {
                index = 0;
            }

            JObject uiData = new JObject();
            uiData.Add("type", "TopBannerSetupView");
            uiData.Add("unfocused_bg_icon", Image(ImageType.TOPBANNER_SETUP_BG));
            uiData.Add("title", Text(TextType.TOPBANNER_SETUP_TITLE));
            uiData.Add("subtitle", Text(TextType.TOPBANNER_SETUP_SUBTITLE_MAIN));
            uiData.Add("subtitle2", text);

            // The button label and guide text go in a nested extension object rather than at the
            // top level.
            JObject extension = new JObject();
            extension.Add("btn_text", Text(TextType.TOPBANNER_SETUP_BUTTON));
            extension.Add("guide_text", Text(TextType.TOPBANNER_SETUP_SUBTITLE2));
            uiData.Add("extension", extension);

            UIJson = uiData.ToString();
            FSLogger.Debug(UIJson);
        }

        private bool CheckSupportFunction()
        {
            bool smartthingsSupport = false;
            bool voiceSupport = false;

            using (new CheckTime("CheckSupportFunction"))
            {
                smartthingsSupport = system_info.GetCustomBoolean(FMS_SMARTTHINGS_SUPPORT);
                voiceSupport = system_info.GetCustomBoolean(FMS_VOICE_SUPPORT);
            }
            
            FSLogger.Error(string.Format("smartthings: {0}, voice: {1}", smartthingsSupport, voiceSupport));
            // The function subtitles are used only when both features report support. If either
            // one is missing, the element uses the other texts.
            return smartthingsSupport && voiceSupport;
        }
    }

    public class CompTopBannerSetUpTile : Component, ITimer
    {
        public static readonly string CLASS_ID = "d/topbanner.setup";
        private CSTimer timer = null;
        private static readonly uint TIMER_DELAY = 10000; //10s

        public CompTopBannerSetUpTile(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            Elements = new Element[] { new CompTopBannerSetUpTileElement(this) };
            CurrentElement = Elements[0];

            // Unlike CompLauncherLayer, this timer starts without checking IsVirtual, so every
            // instance gets one.
            timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_DELAY);
            timer.SetHandler(this);
            timer.Start();
        }

        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompTopBannerSetUpTile(parent, instanceId);
        }

        public override void OnExit()
        {
            base.OnExit();
            FSLogger.Debug("");
            // The timer is stopped and dropped on exit so ticks no longer refresh the tile.
            timer?.Stop(true);
            timer = null;
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);

            // When ShowPopup returns true, nothing more happens here. Only the false case launches
            // the SmartHub setup disclaimer.
            if (Valsalin.ShowPopup())
            {

            }
            else
            {
                Singleton<Disclaimer>.GetInstance().Launch(Disclaimer.LaunchType.SmartHubSetup, null, null, null);
            }
        }

        public bool OnTimer()
        {
            // Each tick refreshes the element, whose Update moves the subtitle on, and then the
            // item. The callback returns true, while CompLauncherLayer.OnTimer returns false.
            UpdateElements();
            UpdateItem();
            return true;
        }
    }
}
