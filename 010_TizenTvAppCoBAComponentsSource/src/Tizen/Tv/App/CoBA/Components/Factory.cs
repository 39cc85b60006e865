/*
 * Registers every source component class with the core's version manager and then loads two
 * resource assemblies from the shared library path. GetComponents adds each CLASS_ID with its
 * Alloc method and a number to the manager, then calls LoadResources, which loads the assemblies
 * at most once per Factory instance, guarded by flagLoadResource. Any loading error is only
 * logged, so registration still reports success.
 */
using Globals = Tizen.Tv.App.CoBA.Components.Source.Globals;
using System;
using System.Runtime.Loader;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.Tv.App.CoBA.Components.Source;

namespace Tizen.Tv.App.CoBA.Components
{
	/// <summary>
	/// Service for Source will improve the visibility and convenience of source
	/// </summary>
	public class Factory : IComponentFactory
	{
		/// <summary>
		/// Becomes true only after both assembly loads return without an exception; if either
		/// throws, it stays false and the next GetComponents call tries again.
		/// </summary>
		private bool flagLoadResource = false;

		/// <summary>
		/// Cobalt core calls this function to make active components. Service must notify it's all components to Cobalt through this function\n
		/// cvm.Add(string ActiveComponentName, ComponentAgent)
		/// </summary>
		/// <param name="cvm">cvm.Add(string ActiveComponentName, ComponentAgent)</param>
		/// <returns>If return false, Cobalt core does not call AllocSelf(). And service will be not register to Cobalt system.</returns>
		public Boolean GetComponents(ref ComponentVersionManager cvm)
		{
			// Both the component registrations and the resource loading below run on every call;
			// only the resource loading is guarded against repeats.
			FSLogger.Debug("Ver.2");

			//System Source Layer
			cvm.Add(CompSystemSource.CLASS_ID, new ComponentAgent(CompSystemSource.Alloc, 2));
			// Each entry maps a class ID to that class's static Alloc method, which the core uses
			// to create instances on demand.
			cvm.Add(CompSource.CLASS_ID, new ComponentAgent(CompSource.Alloc, 2));
			cvm.Add(CompSourceConnectLayer.CLASS_ID, new ComponentAgent(CompSourceConnectLayer.Alloc, 2));
			cvm.Add(CompSourceDefaultLayer.CLASS_ID, new ComponentAgent(CompSourceDefaultLayer.Alloc, 2));
			cvm.Add(CompSourceLuxoLayer.CLASS_ID, new ComponentAgent(CompSourceLuxoLayer.Alloc, 2));
			cvm.Add(CompSourceLayer.CLASS_ID, new ComponentAgent(CompSourceLayer.Alloc, 2));
			cvm.Add(CompSourceFeaturedLayer.CLASS_ID, new ComponentAgent(CompSourceFeaturedLayer.Alloc, 1	));

			//Element Source
			cvm.Add(CompSourceTV.CLASS_ID, new ComponentAgent(CompSourceTV.Alloc, 2));
			cvm.Add(CompSourceHdmi.CLASS_ID, new ComponentAgent(CompSourceHdmi.Alloc, 2));
			cvm.Add(CompSourceAV.CLASS_ID, new ComponentAgent(CompSourceAV.Alloc, 2));
			cvm.Add(CompSourceComponent.CLASS_ID, new ComponentAgent(CompSourceComponent.Alloc, 2));
			cvm.Add(CompSourceDisplayPort.CLASS_ID, new ComponentAgent(CompSourceDisplayPort.Alloc, 1));
			cvm.Add(CompSourceUsbCam.CLASS_ID, new ComponentAgent(CompSourceUsbCam.Alloc, 1));
			cvm.Add(CompSourceUsb.CLASS_ID, new ComponentAgent(CompSourceUsb.Alloc, 2));
			cvm.Add(CompSourceUsbC.CLASS_ID, new ComponentAgent(CompSourceUsbC.Alloc, 1));
			cvm.Add(CompSourceSDI.CLASS_ID, new ComponentAgent(CompSourceSDI.Alloc, 1));
			cvm.Add(CompSourceDVI.CLASS_ID, new ComponentAgent(CompSourceDVI.Alloc, 1));
			cvm.Add(CompSourceOPS.CLASS_ID, new ComponentAgent(CompSourceOPS.Alloc, 1));
			cvm.Add(CompSourcePtp.CLASS_ID, new ComponentAgent(CompSourcePtp.Alloc, 2));
			cvm.Add(CompSourceDlna.CLASS_ID, new ComponentAgent(CompSourceDlna.Alloc, 2));
			cvm.Add(CompSourceWIDI.CLASS_ID, new ComponentAgent(CompSourceWIDI.Alloc, 2));
			cvm.Add(CompSourceConnectionGuide.CLASS_ID, new ComponentAgent(CompSourceConnectionGuide.Alloc, 2));
			cvm.Add(CompSourceUniversalRemote.CLASS_ID, new ComponentAgent(CompSourceUniversalRemote.Alloc, 2));
			cvm.Add(CompSourceFuncLayer.CLASS_ID, new ComponentAgent(CompSourceFuncLayer.Alloc, 1));
			cvm.Add(CompSourceFunction.CLASS_ID, new ComponentAgent(CompSourceFunction.Alloc, 1));

			// Runs after all registrations, and exceptions are caught inside, so a failed load
			// never keeps the components from being registered.
			LoadResources();

			// Always true, so the core always goes on to use this service.
			return true;
		}

		private void LoadResources()
		{
			if(flagLoadResource)
				FSLogger.Debug("Already loaded");
			else
			{
				try
				{
					FSLogger.Debug("LoadResources");
					string testPath = Globals.SHARED_LIB_PATH;
					FSLogger.Debug("Load dll path : {0}", testPath);
					// If this first load throws, the text resource assembly below is never
					// attempted and the flag stays false.
					AssemblyLoadContext.Default.LoadFromAssemblyPath(testPath +  Globals.RESOURCE_LOGIC_DLL);

					FSLogger.Debug("Load dll path : {0}", testPath);
					AssemblyLoadContext.Default.LoadFromAssemblyPath(testPath + Globals.TEXT_RESOURCE_DLL);

					flagLoadResource = true;

					FSLogger.Debug("resource load done");
					// Reached only after both loads succeed; it has its own error handling, so a
					// failure there does not undo the flag.
					LoadResource();
				}
				catch (Exception e)
				{
					FSLogger.Error(e);
				}
			}
		}

		private void LoadResource()
		{
			try
			{
				// Calls into ResourceSource after the assemblies are loaded; any exception is
				// logged and not rethrown.
				FSLogger.Info("ResourceSource BasePath:{0}", ResourceSource.BasePath());
			}
			catch (Exception e)
			{
				FSLogger.Error(e);
			}
		}
	}
}
