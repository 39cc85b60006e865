/*
 * Registers each LiveTV component allocator under a string key with a version number. It then
 * loads two resource assemblies into the default load context and prepares ResourceLiveTV. Both
 * assemblies are loaded before Prepare runs, so its text lookups can resolve against them. A
 * per-instance flag stops the assemblies from loading twice. Load failures are only logged, and
 * GetComponents still returns true.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.Tv.App.CoBA.Components.LiveTV;

namespace Tizen.Tv.App.CoBA.Components
{
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Set only after both assemblies load, so a failed load is tried again on the next
		/// GetComponents call.
		/// </summary>
		private bool flagLoadResource = false;
		public bool GetComponents(ref ComponentVersionManager cvm)
		{
			FSLogger.DebugC("LiveTV Ver2");
			// The main livetv component registers at version 2, and every other entry registers at
			// version 1.
			cvm.Add("s/livetv", new ComponentAgent(CompLiveTV.Alloc, 2));
			cvm.Add("s/livetv.row", new ComponentAgent(CompLiveTVRow.Alloc, 1));
			cvm.Add("s/livetv.pig_layer", new ComponentAgent(CompPIGLayer.Alloc, 1));
			cvm.Add("s/livetv.setup_layer", new ComponentAgent(CompOnNowSetupLayer.Alloc, 1));
			cvm.Add("s/livetv.recent_pig", new ComponentAgent(CompPIGRecent.Alloc, 1));
			cvm.Add("s/livetv.recommended_pig", new ComponentAgent(CompPIGRecommended.Alloc, 1));
			cvm.Add("s/livetv.default_pig", new ComponentAgent(CompPIGDefault.Alloc, 1));
			cvm.Add("s/livetv.dummy_pig", new ComponentAgent(CompPIGDummy.Alloc, 1));
			cvm.Add("s/livetv.setup_layer.preview", new ComponentAgent(CompOnNowSetupPreview.Alloc, 1));
            // load resource
            LoadResources();
			return true;
		}

		private void LoadResources()
		{
            if (flagLoadResource) {
                FSLogger.DebugC("Already loaded");
                return;
            }
			try {
				FSLogger.DebugC("LoadResources");
                string loadPath = Globals.SHARED_LIB_PATH;
				FSLogger.DebugC("Load dll path : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, loadPath);
				// The paths are built by plain concatenation, so any separator must already be
				// part of one of the constants.
				AssemblyLoadContext.Default.LoadFromAssemblyPath(loadPath + Globals.RESOURCE_LOGIC_DLL);
                FSLogger.DebugC("Load dll path : %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, loadPath);
                AssemblyLoadContext.Default.LoadFromAssemblyPath(loadPath + Globals.TEXT_RESOURCE_DLL);
				flagLoadResource = true;
				FSLogger.DebugC("resource load done");
				// Prepare has its own catch, so its failure leaves flagLoadResource true and the
				// assemblies aren't loaded again.
				LoadResource();
			} catch (Exception e) {
				FSLogger.ErrorC("Exception: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
			}
		}

		private void LoadResource()
		{
			try {
				ResourceLiveTV.Prepare();
			} catch (Exception e) {
				FSLogger.ErrorC("Exception: %s1", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, e.Message);
			}
		}

	}
}
