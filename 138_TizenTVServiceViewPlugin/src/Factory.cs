/*
 * Registers the view plugins with a version manager. GetViewPlugin passes one entry, the
 * round-icon apps view at version 10, to AddViewPlugin. AddViewPlugin wraps the allocator and
 * version in an agent, adds it under the class id with its doxygen text, and logs the outcome.
 */
using System;

using Tizen.NUI;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.Service.ViewPlugin
{
    public sealed class Factory : IViewPluginFactory
    {
        public bool GetViewPlugin(ref ViewPluginVersionManager vvm)
        {
			FSLogger.DebugC("Add Full Edenview ViewPlugin");
			AddViewPlugin(ref vvm, VPAppsRoundIconView.CLASS_ID, VPAppsRoundIconView.DOXYGEN, 10, VPAppsRoundIconView.Alloc);

			return true;
        }

        private void AddViewPlugin(ref ViewPluginVersionManager vvm, String classID, String doxygen, int version, DelegateFork function)
        {
			if (!vvm.Add(classID, new ViewPluginAgent(function, version), doxygen))
			{
				FSLogger.ErrorC("Add %s1 failed", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, classID);
			}

			FSLogger.ErrorC("Add :%s1, version :%d1 Pass", version, 9999999L, 9999999L, 9999999L, 9999999L, classID);
		}
    }
}
