/*
 * Coordinates the wizard's on-screen page transitions through one shared WizardView and a
 * WizardMotionController. Initialize must run first, because the controller is null until then. A
 * transition records the outgoing and incoming layouts with ChangeContentView, then
 * StartPageMotion starts a fade-out. This class's fade-out handler, registered by AddMotionEvent,
 * swaps the layouts in the content layer, starts the fade-in and, when debug display is enabled,
 * shows developer info for the current page. It also keeps one flag per step for the step
 * indicator, so forward jumps redraw only the steps already completed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard.Core.Utils;

namespace Tizen.TV.Service.Wizard.Core
{
    internal class WizardViewManager: Singleton<WizardViewManager>
    {
        private WizardView view = new WizardView();
        /// <summary>
        /// Stays null until Initialize; StartPageMotion, AddMotionEvent, InitMotionEvent,
        /// InitContentView and SwitchTopContentView all call through it.
        /// </summary>
        private WizardMotionController motionControl = null;
        /// <summary>
        /// Makes registration all-or-nothing: AddMotionEvent sets it after adding both handler
        /// pairs, and InitMotionEvent clears it after removing them.
        /// </summary>
        private bool registerMotionEvent = false;
        /// <summary>
        /// Set by ChangeContentView and read by SwitchTopContentView to remove the outgoing layout
        /// and add the incoming one.
        /// </summary>
        private Layout preView = null;
        private Layout currentView = null;
        /// <summary>
        /// Indexed by step number; SetTotalStepCount fills it, and UpdateStepIndicator marks a step
        /// true when it is left by a normal forward move.
        /// </summary>
        private List<bool> checkedStep = new List<bool>(); // for check doing step number. first number is StepZero

        public Layer ContentLayer
        {
            get { return view.Contentlayer; }
        }

        public Layout RootView
        {
            get { return view.Rootlayout; }
        }

        public void Initialize()
        {
            FSLogger.Info();
            // Root layout handlers are hooked here, once per call, so repeated calls would
            // subscribe them again.
            motionControl = new WizardMotionController();
            view.Rootlayout.TouchEvent += OnTouchEvent;
            view.Rootlayout.LayoutDirectionChanged += OnLayoutDirectionChanged;
            FSLogger.Info();
        }

        public void UpdateLayout()
        {
            view.Rootlayout.UpdateLayout();
        }

        public void StartPageMotion(bool opacityinit = true)
        {
            // Only starts the fade-out; the layout swap and the fade-in follow from
            // OnViewFadeOutAniFinished.
            motionControl.ProcessFadeOut(true);
        }

        /// <summary>
        /// Adds the caller's pair before this class's own pair. While registered, further calls are
        /// ignored, even when they pass different handlers.
        /// </summary>
        public void AddMotionEvent(EventHandler endFadeIn, EventHandler endFadeOut)
        {
            FSLogger.Info("registerMotionEvent:" + registerMotionEvent);
            if (registerMotionEvent == true)
                return;

            FSLogger.Info("AddMotion start");
            motionControl.AddMotion(endFadeIn, endFadeOut);
            motionControl.AddMotion(OnViewFadeInAniFinished, OnViewFadeOutAniFinished);
            registerMotionEvent = true;
        }

        /// <summary>
        /// Removes both pairs; the caller should pass the same handlers it gave AddMotionEvent. It
        /// does nothing when nothing is registered.
        /// </summary>
        public void InitMotionEvent(EventHandler endFadeIn, EventHandler endFadeOut)
        {
            FSLogger.Info("registerMotionEvent:" + registerMotionEvent);
            if (registerMotionEvent == false)
                return;

            FSLogger.Info("RemoveMotion start");
            motionControl.RemoveMotion(endFadeIn, endFadeOut);
            motionControl.RemoveMotion(OnViewFadeInAniFinished, OnViewFadeOutAniFinished);
            registerMotionEvent = false;
        }

        /// <summary>
        /// Only records the two layouts; the content layer is not touched until
        /// SwitchTopContentView runs.
        /// </summary>
        public void ChangeContentView(Layout from, Layout to)
        {
            FSLogger.Info("Exchanged page layout. from:" + from + ", to:" + to);

            preView = from;
            currentView = to;
        }

        /// <summary>
        /// The first page starts at opacity 0, and the content top layout rather than the page
        /// becomes the motion target. A null page leaves all state unchanged.
        /// </summary>
        public void InitContentView(Layout current)
        {
            FSLogger.Info("set current page layout." + current);
            if (current != null)
            {
                currentView = current;
                current.Opacity = 0;
                motionControl.SetView(view.ContentToplayout);
            }
        }

        /// <summary>
        /// The custom string is used only by the text-set and color-set controls; any other control
        /// value does nothing.
        /// </summary>
        public void ControlObject(Components obj, ComponentControls control, string custom = "")
        {
            FSLogger.Info("control object");

            if (control == ComponentControls.Show)
                view.Show(obj);
            else if (control == ComponentControls.Hide)
                view.Hide(obj);
            else if (control == ComponentControls.CustomTextSet)
                view.SetIndicatorCustomText(obj,custom);
            else if (control == ComponentControls.CustomTextUnset)
                view.UnSetIndicatorCustomText(obj);
            else if (control == ComponentControls.CustomColorSet)
                view.SetCustomColorPreset(obj, custom);
            else if (control == ComponentControls.CustomColorUnset)
                view.UnsetCustomColorPreset(obj);
        }

        /// <summary>
        /// Appends cnt+1 false flags after any that are already present, covering steps 0 to cnt;
        /// cnt 3 adds four entries, for steps 0 through 3.
        /// </summary>
        public void SetTotalStepCount(int cnt)
        {
            FSLogger.Info("step count : " + cnt);

            view.SetTotalStepCount(cnt);
            for (int idx = 0; idx <= cnt; idx++)
            {
                checkedStep.Add(false);
            }
        }

        /// <summary>
        /// Step number -1 stands for the finish page when it is the current step and for the start
        /// page when it is the previous step; either is mapped to TotalStepCount+1. If both are -1,
        /// the equality check has already returned.
        /// </summary>
        public void UpdateStepIndicator(int beforeStepNum, string beforePageName, int curStepNum, string curPageName)
        {
            FSLogger.Info("beforeStepNum : " + beforeStepNum + ", beforePageName : " + beforePageName + ", curStepNum : " + curStepNum + ", curPageName : " + curPageName);

            if (beforeStepNum == curStepNum)
                return;

            if (curStepNum == -1) //Finish page
                curStepNum = Singleton<WizardContext>.GetInstance().TotalStepCount + 1; //Increase step count is End page
            else if (beforeStepNum == -1) //Start Page
                beforeStepNum = Singleton<WizardContext>.GetInstance().TotalStepCount + 1; //Increase step count is End page

            // Forward move, for example from step 1 to step 4. With Jump or Start, steps 2 and 3
            // are advanced on the indicator only if their flags are already true. With a normal
            // move, step 1 is flagged done and steps 2 and 3 are cleared. Either way, step 4
            // becomes current.
            if ((curStepNum - beforeStepNum) > 0)
            {
                if (Singleton<WizardContext>.GetInstance().LastDirection == PageMovingDirections.Jump || Singleton<WizardContext>.GetInstance().LastDirection == PageMovingDirections.Start)
                {
                    for (int idx = 1; idx <= (curStepNum - beforeStepNum - 1); idx++)
                    {
                        if (checkedStep[beforeStepNum + idx] == true)
                        {
                            view.UpdateStepNumber(WizardView.StepMovingTypes.StepGoNext, beforeStepNum + idx);
                        }
                    }
                }
                else
                {
                    // Records the step being left as completed, so a later jump past it redraws it
                    // as passed.
                    checkedStep[beforeStepNum] = true;
                    for (int idx = 1; idx <= (curStepNum - beforeStepNum - 1); idx++)
                    {
                        checkedStep[beforeStepNum + idx] = false;
                    }
                }

                view.UpdateStepNumber(WizardView.StepMovingTypes.StepGoNext, curStepNum);
            }
            else if ((curStepNum - beforeStepNum) <0)
            {
                view.UpdateStepNumber(WizardView.StepMovingTypes.StepGoPrevious, curStepNum);
            }
        }

        /// <summary>
        /// Points the motion controller at the incoming layout so that the fade-in started right
        /// after this call animates it. A null preView skips the removal.
        /// </summary>
        public void SwitchTopContentView()
        {
            if (preView != null)
                ContentLayer.Remove(preView);

            if (currentView != null)
            {
                FSLogger.Info("currentView :" + currentView);
                ContentLayer.Add(currentView);
                motionControl.SetView(currentView);
            }

        }

        public void ShowEmptyBG()
        {
            FSLogger.Info();
            view.ShowEmptyBG();
        }

        private void OnLayoutDirectionChanged(object source, View.LayoutDirectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns true for every touch, which tells NUI the event is consumed.
        /// </summary>
        private bool OnTouchEvent(object source, View.TouchEventArgs e)
        {
            if (e.Touch.GetState(0) == PointStateType.Up)
            {

            }
            return true;
        }

        private void OnViewFadeInAniFinished(object sender, EventArgs e)
        {
            FSLogger.Info("OnFadeInEnd");
        }

        /// <summary>
        /// The order matters: the swap must happen before ProcessFadeIn, because
        /// SwitchTopContentView sets the view that the fade-in animates.
        /// </summary>
        private void OnViewFadeOutAniFinished(object sender, EventArgs e)
        {
            FSLogger.Info("OnFadeOutEnd");
            SwitchTopContentView();
            motionControl.ProcessFadeIn(true);

            string devInfoData = GetDeveloperInfo();
            if (WizardFeatureUtil.IsShowDebug() == true)
            {
                view.UpdateDeveloperInfo(devInfoData);
            }

        }

        /// <summary>
        /// Finds the current page by name in the page manager's list and lets that page fill the
        /// info. If the page leaves Owner empty, it uses the default for its ActivityId. It returns
        /// "Debug:Main &gt; Sub (Owner)" only when an owner is known, and an empty string when
        /// there is no owner or no matching page.
        /// </summary>
        private string GetDeveloperInfo()
        {
            FSLogger.Info("GetDeveloperInfo");
            string curPageName = Singleton<WizardContext>.GetInstance().CurrentPageName;
            Dictionary<string, IWizardProdPage> pageList = Singleton<WizardPageManager>.GetInstance().GetPageList();
            string devInfoData = "";

            foreach (KeyValuePair<string, IWizardProdPage> page in pageList)
            {
                if (page.Key == curPageName)
                {
                    DeveloperInfos devInfo = new DeveloperInfos();
                    page.Value.DeveloperInfo(ref devInfo);
                    //default developerinfo
                    if (string.IsNullOrEmpty(devInfo.Owner))
                    {
                        devInfo = SetDefaultDeveloperInfo(page.Value.ActivityId);
                    }

                    if (string.IsNullOrEmpty(devInfo.Owner) == false)
                    {
                        devInfoData = "Debug:" + devInfo.MainComponent + " > " + devInfo.SubComponent + " (" + devInfo.Owner + ")";
                    }

                    return devInfoData;
                }
            }

            FSLogger.Error("invalid pageName:" + curPageName);

            return devInfoData;
        }

        /// <summary>
        /// A fixed lookup from activity id to owner and component names, matched by exact string.
        /// An unknown id returns the instance with its fields as the constructor left them.
        /// </summary>
        private DeveloperInfos SetDefaultDeveloperInfo(string activityId)
        {
            FSLogger.Info("activityId:" + activityId);
            DeveloperInfos newInfo = new DeveloperInfos();

            if (activityId == "mobileoob-tv")
            {
                newInfo.Owner = "owner.a";
                newInfo.MainComponent = "TP_ConnectivityApp";
                newInfo.SubComponent = "TP_EasySetup";
            }
            else if (activityId == "SystemSetupNetworkUG-efl")
            {
                newInfo.Owner = "owner.a";
                newInfo.MainComponent = "TP_ConnectivityApp";
                newInfo.SubComponent = "TP_NetworkSettings";
            }
            else if (activityId == "wizard-setup-new")
            {
                newInfo.Owner = "owner.b";
                newInfo.MainComponent = "TP_CoreApp";
                newInfo.SubComponent = "TP_WizardBasicPage";
            }
            else if (activityId == "wizard-terms")
            {
                newInfo.Owner = "owner.c";
                newInfo.MainComponent = "TP_CoreApp";
                newInfo.SubComponent = "TP_DeviceDisclaimer";
            }
            else if (activityId == "ug-sso")
            {
                newInfo.Owner = "owner.d";
                newInfo.MainComponent = "TP_SSO";
                newInfo.SubComponent = "TP_SSO";
            }
            else if (activityId == "channel-scan")
            {
                newInfo.Owner = "owner.e";
                newInfo.MainComponent = "TP_BroadcastApp";
                newInfo.SubComponent = "TP_ChannelSearch";
            }
            else if (activityId == "provider-setup")
            {
                newInfo.Owner = "owner.d";
                newInfo.MainComponent = "TP_OnTV";
                newInfo.SubComponent = "TP_OnTV";
            }
            else if (activityId == "wizard-dish")
            {
                newInfo.Owner = "owner.f";
                newInfo.MainComponent = "TP_ContentService";
                newInfo.SubComponent = "TP_ContentService";
            }
            else if (activityId == "ug-custom-app")
            {
                newInfo.Owner = "owner.g";
                newInfo.MainComponent = "TP_DOTNET_FirstScreen";
                newInfo.SubComponent = "TP_DOTNET_FirstScreen";
            }
            else if (activityId == "mbr-new")
            {
                newInfo.Owner = "owner.h";
                newInfo.MainComponent = "TP_CoreApp";
                newInfo.SubComponent = "TP_MBR";
            }
            else if (activityId == "wizard-art")
            {
                newInfo.Owner = "owner.i";
                newInfo.MainComponent = "TP_CoreApp";
                newInfo.SubComponent = "TP_ArtApp";
            }
            else if (activityId == "ug-promotion-tv")
            {
                newInfo.Owner = "owner.j";
                newInfo.MainComponent = "TP_CPPromotion";
                newInfo.SubComponent = "TP_CPPromotion";
            }
            else if (activityId == "WASample1")
            {
                newInfo.Owner = "owner.k";
                newInfo.MainComponent = "TP_CPPromotion";
                newInfo.SubComponent = "TP_CPPromotion";
            }

            return newInfo;

        }

    }


}
