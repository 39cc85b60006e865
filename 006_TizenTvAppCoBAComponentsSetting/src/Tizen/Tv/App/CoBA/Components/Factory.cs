/*
 * Registers every settings component with the given ComponentVersionManager, then loads two
 * resource assemblies and prepares the resource helper. Each registration maps a component's
 * CLASS_ID to a ComponentAgent built from a DelegateFork around that component's static Alloc
 * method and an integer. The factory only records how to create each component; it creates none
 * itself. Resource loading happens once per Factory instance, guarded by flagLoadResource. Load
 * failures are logged and swallowed, so GetComponents reports success regardless.
 */
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Common = Tizen.TV.Service.CoBA.Common;
using System.Runtime.Loader;
using System;
using CompSystemSetting = Tizen.Tv.App.CoBA.Components.Setting.CompSystemSetting;
using CompSetting = Tizen.Tv.App.CoBA.Components.Setting.CompSetting;
using CompSettingLayer = Tizen.Tv.App.CoBA.Components.Setting.CompSettingLayer;
using CompSettingMore = Tizen.Tv.App.CoBA.Components.Setting.CompSettingMore;
using CompSettingSupport = Tizen.Tv.App.CoBA.Components.Setting.CompSettingSupport;
using CompSettingPictureSetup = Tizen.Tv.App.CoBA.Components.Setting.CompSettingPictureSetup;
using CompSettingSoundOutput = Tizen.Tv.App.CoBA.Components.Setting.CompSettingSoundOutput;
using CompSettingBTDeviceList = Tizen.Tv.App.CoBA.Components.Setting.CompSettingBTDeviceList;
using CompSettingGameMode = Tizen.Tv.App.CoBA.Components.Setting.CompSettingGameMode;
using CompSettingInputDevice = Tizen.Tv.App.CoBA.Components.Setting.CompSettingInputDevice;
using CompSettingCaption = Tizen.Tv.App.CoBA.Components.Setting.CompSettingCaption;
using CompSettingPictureMode = Tizen.Tv.App.CoBA.Components.Setting.CompSettingPictureMode;
using CompSettingSleepTimer = Tizen.Tv.App.CoBA.Components.Setting.CompSettingSleepTimer;
using CompSettingColorTone = Tizen.Tv.App.CoBA.Components.Setting.CompSettingColorTone;
using CompSettingAutoMotion = Tizen.Tv.App.CoBA.Components.Setting.CompSettingAutoMotion;
using CompSettingSoundMode = Tizen.Tv.App.CoBA.Components.Setting.CompSettingSoundMode;
using CompSettingAudioFormat = Tizen.Tv.App.CoBA.Components.Setting.CompSettingAudioFormat;
using CompSettingPictureSize = Tizen.Tv.App.CoBA.Components.Setting.CompSettingPictureSize;
using CompSettingSubtitle = Tizen.Tv.App.CoBA.Components.Setting.CompSettingSubtitle;
using CompSettingAudioLang = Tizen.Tv.App.CoBA.Components.Setting.CompSettingAudioLang;
using CompSettingPip = Tizen.Tv.App.CoBA.Components.Setting.CompSettingPip;
using CompSettingContrastEnhancer = Tizen.Tv.App.CoBA.Components.Setting.CompSettingContrastEnhancer;
using CompSettingColorSpace = Tizen.Tv.App.CoBA.Components.Setting.CompSettingColorSpace;
using CompSettingEnergySaving = Tizen.Tv.App.CoBA.Components.Setting.CompSettingEnergySaving;
using CompSettingStoreDemo = Tizen.Tv.App.CoBA.Components.Setting.CompSettingStoreDemo;
using CompSettingLuxoKeystone = Tizen.Tv.App.CoBA.Components.Setting.CompSettingLuxoKeystone;
using CompSettingLuxoFocus = Tizen.Tv.App.CoBA.Components.Setting.CompSettingLuxoFocus;
using CompSettingLuxoScaleMove = Tizen.Tv.App.CoBA.Components.Setting.CompSettingLuxoScaleMove;
using CompSettingEditLayer = Tizen.Tv.App.CoBA.Components.Setting.CompSettingEditLayer;
using CompSettingEdit = Tizen.Tv.App.CoBA.Components.Setting.CompSettingEdit;
using CompSettingMV = Tizen.Tv.App.CoBA.Components.Setting.CompSettingMV;
using CompSettingEnergySavingSolution = Tizen.Tv.App.CoBA.Components.Setting.CompSettingEnergySavingSolution;


namespace Tizen.Tv.App.CoBA.Components
{
    /// <summary>
    /// flagLoadResource is an instance field, so the load-once guard holds per Factory object; a
    /// second Factory instance would load the assemblies into the default context again.
    /// </summary>
    public sealed class Factory : IComponentFactory
    {
        /// <summary>
        /// cvm is passed by ref, but the method only calls Add on it and never assigns the
        /// reference. The return value is always true, whether or not the resources below load.
        /// </summary>
        public bool GetComponents(ref ComponentVersionManager cvm)
        {
            // Each Alloc method is passed as a delegate and not called here. A new setting
            // component needs its own Add entry in this list.
            cvm.Add(CompSystemSetting.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSystemSetting.Alloc), 2));

            cvm.Add(CompSetting.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSetting.Alloc), 3));

            cvm.Add(CompSettingLayer.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingLayer.Alloc), 3));

            cvm.Add(CompSettingMore.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingMore.Alloc), 3));

            cvm.Add(CompSettingSupport.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingSupport.Alloc), 3));

            cvm.Add(CompSettingPictureMode.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingPictureMode.Alloc), 3));

            cvm.Add(CompSettingPictureSetup.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingPictureSetup.Alloc), 3));

            cvm.Add(CompSettingSoundMode.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingSoundMode.Alloc), 3));

            cvm.Add(CompSettingSoundOutput.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingSoundOutput.Alloc), 3));

            // The integer argument is passed through unchanged per component. Most entries use 3;
            // CompSystemSetting uses 2; BTDeviceList, EditLayer, Edit and EnergySavingSolution use
            // 1; and CompSettingMV uses 100.
            cvm.Add(CompSettingBTDeviceList.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingBTDeviceList.Alloc), 1));

            cvm.Add(CompSettingGameMode.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingGameMode.Alloc), 3));

            cvm.Add(CompSettingInputDevice.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingInputDevice.Alloc), 3));

            cvm.Add(CompSettingCaption.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingCaption.Alloc), 3));

            cvm.Add(CompSettingSleepTimer.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingSleepTimer.Alloc), 3));

            cvm.Add(CompSettingColorTone.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingColorTone.Alloc), 3));

            cvm.Add(CompSettingAutoMotion.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingAutoMotion.Alloc), 3));

            cvm.Add(CompSettingAudioFormat.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingAudioFormat.Alloc), 3));

            cvm.Add(CompSettingPictureSize.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingPictureSize.Alloc), 3));

            cvm.Add(CompSettingSubtitle.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingSubtitle.Alloc), 3));

            cvm.Add(CompSettingAudioLang.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingAudioLang.Alloc), 3));

            cvm.Add(CompSettingPip.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingPip.Alloc), 3));

            cvm.Add(CompSettingContrastEnhancer.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingContrastEnhancer.Alloc), 3));

            cvm.Add(CompSettingColorSpace.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingColorSpace.Alloc), 3));

            cvm.Add(CompSettingEnergySaving.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingEnergySaving.Alloc), 3));

            cvm.Add(CompSettingStoreDemo.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingStoreDemo.Alloc), 3));

            cvm.Add(CompSettingLuxoKeystone.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingLuxoKeystone.Alloc), 3));

            cvm.Add(CompSettingLuxoFocus.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingLuxoFocus.Alloc), 3));

            cvm.Add(CompSettingLuxoScaleMove.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingLuxoScaleMove.Alloc), 3));

            cvm.Add(CompSettingEditLayer.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingEditLayer.Alloc), 1));

            cvm.Add(CompSettingEdit.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingEdit.Alloc), 1));

            cvm.Add(CompSettingEnergySavingSolution.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingEnergySavingSolution.Alloc), 1));

            cvm.Add(CompSettingMV.CLASS_ID, new ComponentAgent
                (new DelegateFork(CompSettingMV.Alloc), 100));

            // Resources load only after all components are registered. Because LoadResources
            // catches its own exceptions, a missing assembly never prevents registration or
            // changes the result.
            LoadResources();

            return true;
        }

        /// <summary>
        /// Set to true only after both assemblies load without throwing. If either load fails, the
        /// flag stays false and the next call retries the whole sequence.
        /// </summary>
        private bool flagLoadResource = false;
        private void LoadResources()
        {
            // A repeat call also skips ResourceSettingHelper.Prepare, because Prepare is reached
            // only through the successful path below.
            if(flagLoadResource)
            {
                Common.FSLogger.Debug("Already loaded");
                return;
            }

            try {
                Common.FSLogger.Debug("LoadResources");

                // The path and the file names are joined by plain string concatenation.
                // SHARED_LIB_PATH must therefore already end with a directory separator for the
                // combined path to name the file.
                System.String dllPath = Setting.Globals.SHARED_LIB_PATH;

                Common.FSLogger.Debug("Load dll path : " + dllPath);

                // The resource logic assembly loads first. If it throws, the text resource
                // assembly is not attempted and the flag stays false.
                AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + Setting.Globals.RESOURCE_LOGIC_DLL);

                Common.FSLogger.Debug("Load dll path : " + dllPath);

                AssemblyLoadContext.Default.LoadFromAssemblyPath(dllPath + Setting.Globals.TEXT_RESOURCE_DLL);

                // The flag is set before Prepare runs. A Prepare failure therefore does not cause
                // the assemblies to be loaded again on a later call.
                flagLoadResource = true;

                Common.FSLogger.Debug("resource load done");

                // Prepare is called only once both assemblies are in the default load context.
                LoadResource();

            }
            catch (Exception e)
            {
                // Only the message is logged, and the exception is not rethrown. A caller cannot
                // tell that loading failed, apart from the flag staying false.
                Common.FSLogger.Error("Exception: " + e.Message);
            }
        }

        /// <summary>
        /// Prepare has its own try/catch, so its failure is logged here and never reaches the
        /// handler in LoadResources. In either case nothing propagates to GetComponents.
        /// </summary>
        private void LoadResource() {
            try
            {
                Setting.ResourceSettingHelper.Prepare();
            }
            catch (Exception e)
            {
                Common.FSLogger.Error("Exception: " + e.Message);
            }
        }
    }

}
