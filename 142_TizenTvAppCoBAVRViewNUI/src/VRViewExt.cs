/*
 * Holds package-wide paths and the extension object that the service framework calls into. Globals
 * looks up the package install path through PackageManagerAgent on first use and caches it.
 * VRViewExt is created through Alloc and passes each menu request to EventMgr.
 */
using System.IO;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System;
using Tizen.TV.System.Manager;
using Tizen.TV.UIFW.UIConfig;
using Tizen.Tv.App.CoBA.VRView.NUI;
using Tizen.TV.NUI.Component;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Security.CA;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Static class define global value
    /// </summary>
    static class Globals
    {
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.vrview";

        private static string basePath = null;
        public static string BASE_PATH
        {
            get
            {
                // A null result is not cached, so a later access asks the package manager again.
                if (basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    CommLogger.InfoC("[" + PACKAGE_ID + "] Base Path : [" + basePath + "]");
                }
                return basePath;
            }
        }

        /// <summary>
        /// Static readonly initialisers run once, so this keeps whatever BASE_PATH returned at that
        /// moment. A null path makes it "/shared/res/".
        /// </summary>
        public static readonly string SHARED_LIB_PATH = $"{BASE_PATH}/shared/res/";
        public static readonly string TEXT_RESOURCE_DLL = "VirtualRemoteTextResources.dll";
    }

    public class VRViewExt : BPIBaseExtension
    {
        public static VRViewExt Alloc()
        {
            CommLogger.Error("Alloc");
            return new VRViewExt();
        }

        public override bool RequestMenu(object obj)
        {
            // An obj that is not an Entity throws InvalidCastException here. A null obj passes the
            // cast, logs an empty ID and is still forwarded. The method always returns true when
            // no exception is thrown.
            Entity param = (Entity)obj;
            CommLogger.Error("RequestMenu: " + param?.ID);
            EventMgr.Instance.OnRequestMenuEvent(param);
            return true;
        }
    }
}
