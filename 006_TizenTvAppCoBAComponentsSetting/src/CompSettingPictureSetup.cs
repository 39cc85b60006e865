/*
 * Provides a settings-menu entry that opens the picture setup settings app, or shows an
 * information message box when the entry is disabled. The component holds a single
 * PictureSetupElement and listens to an integer config key and to six menu keys on the shared
 * enable checker, recomputing its enabled state when any of them changes. The entry counts as
 * enabled only when the expert-setting flag is on and at least one of brightness, contrast,
 * sharpness, color or tint is on. When useCache is set, building the element and registering
 * listeners move from the constructor and Run to UpdateByOnShow, which then clears useCache.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class CompSettingPictureSetup : CompSettingAcceleratorBase, IEnableListener, IAdditionalConfigIntListener
    {
        /// <summary>
        /// Class id handed to the base constructor; Alloc builds instances with it.
        /// </summary>
        public static readonly string CLASS_ID = "s/setting.layer.picture_setup";

        public CompSettingPictureSetup(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            FSLogger.DebugC("CompSettingPictureSetup");
            // Without the cache the element is built at once; with it, UpdateByOnShow builds it on
            // first show instead. The element starts dimmed when settingEnable is false.
            if (useCache == false)
            {
                Elements = new[] { new PictureSetupElement(this, settingEnable) };
                CurrentElement = Elements[0];
            }
        }

        ~CompSettingPictureSetup()
        {
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            if (useCache == false)
            {
                // Listener registration is tied to Run and undone in OnExit, under the same
                // useCache condition.
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            if (useCache == false)
            {
                UnregisterUpdateHandler();
            }
        }
        /// <summary>
        /// Run uses the default force of true, so the enable state is computed right after
        /// registering. UpdateByOnShow passes false because it calls UpdateEnable itself straight
        /// after, which avoids a second refresh.
        /// </summary>
        private void RegisterUpdateHandler(bool force = true)
        {
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(CompSettingCommon.VCONF_HOME_SETTING_CHANGED, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.PICTURE_EXPERT_SETTING, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.BRIGHTNESS, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.CONTRAST, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.SHARPNESS, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.COLOR, this);
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.TINT, this);
            if (force == true)
            {
                UpdateEnable();
            }
        }

        /// <summary>
        /// Must unregister the same config key and the same six checker keys that
        /// RegisterUpdateHandler registered, with this component as the listener.
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(CompSettingCommon.VCONF_HOME_SETTING_CHANGED, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.PICTURE_EXPERT_SETTING, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.BRIGHTNESS, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.CONTRAST, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.SHARPNESS, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.COLOR, this);
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.TINT, this);
        }

        /// <summary>
        /// Asks the checker to refresh each of the six keys first, because UpdateEnableStatus only
        /// reads the values back through FlagMenuEnableCache.
        /// </summary>
        public override void UpdateEnable()
        {
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.PICTURE_EXPERT_SETTING);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.BRIGHTNESS);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.CONTRAST);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.SHARPNESS);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.COLOR);
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.TINT);
            UpdateEnableStatus();
        }

        /// <summary>
        /// Boolean change callback from the enable checker: it only recomputes from the checker's
        /// flags and does not refresh them, unlike the integer callback below.
        /// </summary>
        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
            UpdateEnableStatus();
        }

        /// <summary>
        /// Factory with the same parameters as the constructor.
        /// </summary>
        public static Component Alloc(Component parent, string instanceId)
        {
            FSLogger.DebugC("CompSettingPictureSetup Alloc");
            return new CompSettingPictureSetup(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "TV_SID_PICTURE_SETUP";
        }

        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            // Cached path: the element is created on first show and listeners are registered
            // without a forced update, since UpdateEnable follows.
            if (useCache == true)
            {
                Elements = new[] { new PictureSetupElement(this, settingEnable) };
                CurrentElement = Elements[0];
                RegisterUpdateHandler(false);
            }
            UpdateEnable();
            // Clearing useCache means a later OnExit unregisters the listeners, and a later show
            // neither rebuilds the element nor registers again.
            useCache = false;
            base.UpdateByOnShow();
        }

        public override void OnSelected(Element element)
        {
            FSLogger.DebugC("CompSettingPictureSetup OnSelected");
            base.OnSelected(element);
            KPIManager.SendSelect(this);
            // An enabled entry launches the picture setup settings app placed below; a disabled
            // one only explains why it cannot be used.
            if (settingEnable == true)
            {
                CompSettingCommon.LaunchSettingApp("eden-picture-setup", CompSettingCommon.RelocateType.Below);
            }
            else
            {
                ShowDisableInformation();
            }
        }

        private void UpdateEnableStatus()
        {
            bool expertSettingEnable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.PICTURE_EXPERT_SETTING, out expertSettingEnable);
            bool brightnessEnable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.BRIGHTNESS, out brightnessEnable);
            bool contrastEnable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.CONTRAST, out contrastEnable);
            bool sharpnessEnable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.SHARPNESS, out sharpnessEnable);
            bool colorEnable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.COLOR, out colorEnable);
            bool tintEnable;
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.TINT, out tintEnable);
            // Example: expert on and only tint on gives true; expert off with all five others on
            // gives false; expert on with all five off gives false.
            bool flagEnable = brightnessEnable || contrastEnable || sharpnessEnable || colorEnable || tintEnable;
            flagEnable &= expertSettingEnable;
            FSLogger.DebugC("flagEnable: %s1, expertSettingEnable: %s2, brightnessEnable: %s3, contrastEnable: %s4", flagEnable ? "T" : "F", expertSettingEnable ? "T" : "F", brightnessEnable ? "T" : "F", contrastEnable ? "T" : "F");
            FSLogger.DebugC("sharpnessEnable: %s1, colorEnable: %s2, tintEnable: %s3", sharpnessEnable ? "T" : "F", colorEnable ? "T" : "F", tintEnable ? "T" : "F");
            // The combined result is passed to SetEnableStatus.
            SetEnableStatus(flagEnable);
        }

        private void ShowDisableInformation()
        {
            // A single OK button with no callback, with title and text taken from the picture
            // setup resources.
            var buttons = new List<MessageBox.Button>
            {
                new MessageBox.Button(ResourcePictureSetup.Text(ResourcePictureSetup.TextType.HomeSettingMenuSettingPictureMsgOk), null)
            };
            var title = ResourcePictureSetup.Text(ResourcePictureSetup.TextType.HomeSettingMenuSettingPictureMsgTitle);
            var message = ResourcePictureSetup.Text(ResourcePictureSetup.TextType.HomeSettingMenuSettingPictureMsgText);
            var messageBox = new MessageBox(title, message, buttons);
            messageBox.Show();
        }

        public override string AcceleratorInfo()
        {
            return "PS";
        }

        /// <summary>
        /// Returns true only when the caller app id equals "org.tizen.menu"; any other id,
        /// including null, returns false.
        /// </summary>
        public override bool WantToMaintainLastFocus()
        {
            string appId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);

            FSLogger.DebugC("CallerAppId: %s1", appId);

            if (appId == "org.tizen.menu")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A change of the home-setting config key triggers a full refresh of all six keys, not
        /// just a recompute.
        /// </summary>
        public void OnChange(string key, int changedValue)
        {
            FSLogger.DebugC("key: %s1 /changedValue: %d1", (long)changedValue, key);
            UpdateEnable();
        }
    }

    /// <summary>
    /// Element whose UI JSON is chosen by a dim flag, the inverse of the enable value it is given.
    /// </summary>
    internal sealed class PictureSetupElement : SettingAcceleratorElementBase
    {
        private bool flagDim = false;

        public PictureSetupElement(Entity parent, bool enable) : base(parent)
        {
            flagDim = !enable;
        }

        public override void Update()
        {
            // The JSON is rebuilt from the current flag before the base update runs.
            UIJson = ResourcePictureSetup.Data(flagDim);
            base.Update();
        }

        public override void UpdateEnable(bool enable)
        {
            // Only stores the flag; the look changes on the next Update call.
            flagDim = !enable;
        }
    }
}
