/*
 * Presents the energy saving setting as a two-option accelerator that the user toggles with each
 * select, reading and writing the value through Avocd. The savingSolutionData map and the Elements
 * array share the same indices (0 Off, 1 On), so currentIndex picks both the shown element and the
 * value to write. While useCache is set, building elements and registering the picture mode and
 * enable-change handlers are put off until UpdateByOnShow, which then clears the flag. When the
 * energy regulation flag is set, a move to Off goes through a confirmation message box, and its OK
 * and Cancel handlers finish the toggle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.System.Avoc;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Component class of general setting of Energy Saving Solution.
    /// </summary>
    public sealed class CompSettingEnergySavingSolution : CompSettingAcceleratorBase, IEnableListener
    {
        public static readonly string CLASS_ID = "s/setting.layer.energysavingsolution";

        /// <summary>
        /// The numeric values are cast straight to LibavocEnum.AvocEnergySavinge in
        /// SetEnergySavingSolution, so changing them changes what is written.
        /// </summary>
        public enum EnergySavingSolution : int
        {
            Off = 0,
            On = 3,
        }

        /// <summary>
        /// Shared index into savingSolutionData and Elements; the message box handlers rely on the
        /// value ToggleEnergySavingSolution leaves here.
        /// </summary>
        private int currentIndex = 0;
        private Dictionary<int, EnergySavingSolution> savingSolutionData = new Dictionary<int, EnergySavingSolution>();

        public CompSettingEnergySavingSolution(Component parent, string instanceId) : base(parent, CLASS_ID, instanceId)
        {
            // When cached, elements are built later in UpdateByOnShow, so Elements stays unset
            // until then.
            if (!useCache)
            {
                GenerateElements();
                UpdateCurrentElement();
            }
        }

        /// <summary>
        /// Generate Elements
        /// </summary>
        private void GenerateElements()
        {
            // Clearing first keeps repeated calls from UpdateByOnShow from throwing on duplicate
            // keys in Add.
            savingSolutionData.Clear();
            savingSolutionData.Add(0, EnergySavingSolution.Off);
            savingSolutionData.Add(1, EnergySavingSolution.On);
            // Element order must match the dictionary keys, since Elements[currentIndex] is shown
            // for savingSolutionData[currentIndex]; both elements take settingEnable as their
            // initial dim state.
            Elements = new Element[]
            {
                new EnergySavingSolutionElement(this, ResourceEnergySavingSolution.UIType.Off, settingEnable),
                new EnergySavingSolutionElement(this, ResourceEnergySavingSolution.UIType.On, settingEnable),
            };

            CurrentElement = Elements[0];
        }

        /// <summary>
        /// Update current element by Energy Saving Solution state
        /// </summary>
        private void UpdateCurrentElement()
        {
            // If QuickSettingShowState() is false, Avoc is not read and currentIndex,
            // CurrentElement and the enable status keep their old values.
            if (!CompSettingCommon.QuickSettingShowState())
            {
                return;
            }
            EnergySavingSolution currentEnergySavingSolution = CurrentEnergySavingSolution();
            // Reverse lookup from value to index, e.g. On gives key 1; FirstOrDefault would give
            // key 0 on no match, but both values CurrentEnergySavingSolution returns are in the
            // map.
            currentIndex = savingSolutionData.Where(obj => obj.Value == currentEnergySavingSolution).FirstOrDefault().Key;
            FSLogger.DebugC("currentIndex : %d1", currentIndex);
            CurrentElement = Elements[currentIndex];
            UpdateEnable();
        }

        public override void Run(int syncCount = 0)
        {
            base.Run(syncCount);
            // In case of resume cache, component does not need below to start
            if (!useCache)
            {
                // register update handler
                RegisterUpdateHandler();
            }
        }

        public override void OnExit()
        {
            base.OnExit();
            // In case of pause cache, component does not need below to end
            if (!useCache)
            {
                // unregister update handler
                UnregisterUpdateHandler();
            }
        }

        /// <summary>
        /// Alloc Component factory method.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="instanceId"></param>
        /// <returns>The instance of the CompSettingEnergySavingSolution Component.</returns>
        public static Component Alloc(Component parent, string instanceId)
        {
            return new CompSettingEnergySavingSolution(parent, instanceId);
        }

        public override string VoiceSelectCommandSid()
        {
            return "COM_SID_OOBE_CCNOV_ENERGY_SAVING_SOLUTION";
        }

        public override void OnSelected(Element element)
        {
            base.OnSelected(element);
            // if the menu is disabled, show the information and return
            if (EnergySavingSolutionCommon.ShowDisableInfomation())
            {
                return;
            }

            // While cached, a select gets only the base handling and the disable check; nothing is
            // toggled and no KPI is sent until UpdateByOnShow clears useCache.
            if (useCache)
            {
                return;
            }

            ToggleEnergySavingSolution();
            KPIManager.SendSelect(this);
        }

        public override string AcceleratorInfo()
        {
            EnergySavingSolution energySavingSolution = CurrentEnergySavingSolution();
            // The label comes from a fresh Avoc read, not from currentIndex or CurrentElement.
            switch (energySavingSolution)
            {
            case EnergySavingSolution.Off:
                return "ES_Off";
            case EnergySavingSolution.On:
                return "ES_On";
            default:
                FSLogger.ErrorC("Wrong Type: %s1", energySavingSolution.GetEnumName());
                break;
            }
            // Reached only for a value that is neither Off nor On, which
            // CurrentEnergySavingSolution does not return.
            return "n";
        }

        /// <summary>
        /// Register Update Handler
        /// </summary>
        /// <param name="force">Update enable flag immediately if true</param>
        private void RegisterUpdateHandler(bool force = true)
        {
            FSLogger.DebugC("RegisterUpdateHandler");
            // Each register must be paired with one unregister, since a second += adds the handler
            // twice.
            Avocd.PictureModeChanged += OnAvocPictureModeChanged;
            Singleton<CompSettingEnableChecker>.GetInstance().RegisterEnableChanged(CompSettingEnableChecker.ENERGY_SAVING_SOLUTION, this);
            // UpdateByOnShow passes false and leaves the enable refresh to the
            // UpdateCurrentElement call that follows.
            if (force)
            {
                UpdateEnable();
            }

        }

        /// <summary>
        /// Unregister Update Handler
        /// </summary>
        private void UnregisterUpdateHandler()
        {
            FSLogger.DebugC("UnregisterUpdateHandler");
            Avocd.PictureModeChanged -= OnAvocPictureModeChanged;
            Singleton<CompSettingEnableChecker>.GetInstance().UnregisterEnableChanged(CompSettingEnableChecker.ENERGY_SAVING_SOLUTION, this);
        }

        private void OnAvocPictureModeChanged(object sender, AvocPictureModeChangedEventArgs e)
        {
            FSLogger.DebugC("CompSettingEnergySavingSolution OnAvocPictureModeChanged");
            // Re-reads the stored value and the enable state on each picture mode change.
            UpdateCurrentElement();
        }

        /// <summary>
        /// Get current Energy Saving Solution value by calling Avoc
        /// </summary>
        private EnergySavingSolution CurrentEnergySavingSolution()
        {
            using (CheckDeadlock lockCheck = new CheckDeadlock("CurrentEnergySavingSolution", "CurrentEnergySavingSolution"))
            {
                try
                {
                    LibavocEnum.AvocEnergySavinge parameter = LibavocEnum.AvocEnergySavinge.Off;
                    // Reads the saved value (AvocSaveTypeSave); any result other than Off maps to
                    // On.
                    if (Avocd.AvocGetEnergySaving(out parameter, LibavocEnum.AvocSaveTypee.AvocSaveTypeSave) == LibavocEnum.AvocErrore.AvocErrorNone)
                    {
                        FSLogger.DebugC("AvocGetEnergySaving: %s1", parameter.GetEnumName());
                        if (parameter == LibavocEnum.AvocEnergySavinge.Off)
                        {
                            return EnergySavingSolution.Off;
                        }
                        else
                        {
                            return EnergySavingSolution.On;
                        }
                    }
                    else
                    {
                        FSLogger.ErrorC("AvocGetEnergySaving is failed");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
            // Off is the fallback for both a failed call and an exception, so on error the
            // component shows Off.
            return EnergySavingSolution.Off;
        }

        /// <summary>
        /// Set Energy Saving Solution by calling Avoc
        /// </summary>
        private void SetEnergySavingSolution(EnergySavingSolution energySavingSolution)
        {
            FSLogger.DebugC("Set energySavingSolution: %s1", energySavingSolution.GetEnumName());
            using (CheckDeadlock lockCheck = new CheckDeadlock("ToggleEnergySavingSolution AvocSetEnergySavingSolution", "SetEnergySavingSolution"))
            {
                try
                {
                    // Casts by number, so Off (0) and On (3) become the AvocEnergySavinge members
                    // with those values; failure is only logged, and callers have already moved
                    // CurrentElement before this call.
                    if (Avocd.AvocSetEnergySaving((LibavocEnum.AvocEnergySavinge)energySavingSolution, LibavocEnum.AvocSaveTypee.AvocSaveTypeSave) != LibavocEnum.AvocErrore.AvocErrorNone)
                    {
                        FSLogger.ErrorC("AvocSetEnergySaving is failed");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }
        }

        /// <summary>
        /// Toggle Energy Saving Solution
        /// </summary>
        private void ToggleEnergySavingSolution()
        {
            EnergySavingSolution energySavingSolution = CurrentEnergySavingSolution();

            // Example: stored On gives index 1, then (1 + 1) % 2 = 0, so the target is Off; from
            // Off, (0 + 1) % 2 = 1, On.
            currentIndex = savingSolutionData.Where(obj => obj.Value == energySavingSolution).FirstOrDefault().Key;
            currentIndex = (currentIndex + 1) % (savingSolutionData.Count);

            // Under energy regulation a move to Off stops here and shows a prompt, and
            // currentIndex keeps the target index for the OK and Cancel handlers.
            if (EnergyRegulationCheck(currentIndex))
            {
                return;
            }

            CurrentElement = Elements[currentIndex];
            UpdateItem();
            SetEnergySavingSolution(savingSolutionData[currentIndex]);
        }

        private bool EnergyRegulationCheck(int index)
        {
            // Without the regulation flag every target is allowed.
            if (!CompSettingCommon.FlagEnergyRegulation)
            {
                return false;
            }

            FSLogger.DebugC("EnergyRegulationCheck: %d1, picture Mode: %s1", currentIndex, savingSolutionData[index].GetEnumName());
            // Only Off needs confirmation; On and any other value go ahead.
            switch (savingSolutionData[index])
            {
            case EnergySavingSolution.Off:
                ShowEnergyRegulationMessageBox(ResourceSettingHelper.Text("COM_SID_SECURITY_OFF_NEUTRALID"));
                return true;
            default:
                break;
            }

            return false;
        }

        private void ShowEnergyRegulationMessageBox(string option)
        {
            List<Button> listButtons = new List<Button>();
            listButtons.Add(new Button(ResourcePictureMode.Text(ResourcePictureMode.TextType.Ok), OnOkButtonSelected));
            listButtons.Add(new Button(ResourcePictureMode.Text(ResourcePictureMode.TextType.Cancel), OnCancelButtonSelected));
            string title = ResourcePictureMode.Text(ResourcePictureMode.TextType.ConfirmPictureMode);
            string contents = string.Format(ResourcePictureMode.Text(ResourcePictureMode.TextType.ReferPictureMode), option);
            // The message box is built and shown inside the callback passed to FSEventManager.Send
            // rather than directly here.
            FSEventManager.Send<FSEventManager.Object>(o =>
            {
                MessageBox messageBox = new MessageBox(title, contents, listButtons, 0, DimType.DIM_1);
                messageBox.Show();
            });
        }

        private void OnCancelButtonSelected()
        {
            // Cancel steps one past the rejected target, e.g. rejected Off (0) becomes (0 + 1) % 2
            // = 1, On, which passes the check and is set; with two entries this writes back the
            // value active before the toggle.
            currentIndex = (currentIndex + 1) % (savingSolutionData.Count);

            if (EnergyRegulationCheck(currentIndex))
            {
                return;
            }

            CurrentElement = Elements[currentIndex];
            UpdateItem();
            SetEnergySavingSolution(savingSolutionData[currentIndex]);
        }

        private void OnOkButtonSelected()
        {
            // OK applies the target stored by ToggleEnergySavingSolution with the same three steps
            // the toggle would have run.
            CurrentElement = Elements[currentIndex];
            UpdateItem();
            SetEnergySavingSolution(savingSolutionData[currentIndex]);
        }

        public override void UpdateEnable()
        {
            FSLogger.DebugC("UpdateEnable");
            // Asks the checker to recompute this menu's enable flag before applying its cached
            // value, whereas OnChange only applies the cached value.
            Singleton<CompSettingEnableChecker>.GetInstance().UpdateMenuEnable(CompSettingEnableChecker.ENERGY_SAVING_SOLUTION);
            UpdateEnableStatus();
        }

        public void OnChange(string key, bool changedValue)
        {
            FSLogger.DebugC("key: %s1, changedValue: %s2", key, changedValue ? "T" : "F");
            UpdateEnableStatus();
        }

        public override void UpdateByOnShow()
        {
            FSLogger.DebugC("UpdateByOnShow");
            // The cached path does the setup the constructor and Run skipped: building elements
            // and registering handlers.
            if (useCache)
            {
                GenerateElements();
                RegisterUpdateHandler(false);
            }
            UpdateCurrentElement();
            // Clearing useCache makes later OnExit calls unregister the handlers and later selects
            // toggle the value.
            useCache = false;
            base.UpdateByOnShow();
        }

        private void UpdateEnableStatus()
        {
            // Reads the checker's cached flag without recomputing it, and SetEnableStatus then
            // applies it.
            Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnableCache(CompSettingEnableChecker.ENERGY_SAVING_SOLUTION, out bool enable);
            FSLogger.DebugC("enable: %s1", enable ? "T" : "F");
            SetEnableStatus(enable);
        }
    }
}
