/*
 * Supplies package paths, a timer factory for the CoBA library base, and a registry holding one
 * object per type. Globals asks PackageManagerAgent for the package's install path on first use,
 * caches it, and builds the shared-resource path from it. Singleton lets later code Resolve what
 * an earlier Register call stored.
 */
using System.Diagnostics;
using System;
using Tizen.NUI;
using Tizen.TV.Service.CoBA.BPI;
using CobaLog = Tizen.TV.Service.CoBA.Common.FSLogger;
using System.Collections.Generic;
using System.Runtime.Loader;
using Newtonsoft.Json;
using Tizen.TV.Service.CoBA.Common;
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    static internal class Globals
    {
        /**
          This is for package name
          If you need to modify the package name.
          Change the package class name and file name
        */
        static public readonly string PACKAGE_ID = "com.quavilor.tv.coba.edenview";
        /// <summary>
        /// Asks PackageManagerAgent on first read and caches the result in basePath; a null result
        /// is not cached, so the next read asks again.
        /// </summary>
        static public string BASE_PATH
        {
            get
            {
                if (basePath == null)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);

                    CobaLog.Debug("[" + PACKAGE_ID + "] Base Path : [" + basePath + "]");
                }
                return basePath;
            }
        }
        /// <summary>
        /// Computed during type initialization by reading BASE_PATH, so the package path lookup
        /// runs when Globals is first touched.
        /// </summary>
        static public readonly string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";
        static string basePath = null;

        /** @brief : resource dll file */
        static public readonly string RESOURCE_LOGIC_DLL = "ResourceGUI.dll";
        static public readonly string TEXT_RESOURCE_DLL = "TextResourcePresentation.dll";

    }

    /**
    @brief Library interface implement
    */
    public class LibraryImpl : Tizen.TV.Service.CoBA.BPI.Library.LibraryBase
    {
        /// <summary>
        /// Make a timer that triggers an event after a predefined time interval.
        /// </summary>
        /// <param name="ms">Timeout, in milli-seconds.</param>
        public override Tizen.TV.Service.CoBA.BPI.Library.CSTimer GetTimer(uint ms)
        {
            // Each call creates a new timer; none is reused.
            return new Tizen.Tv.App.CoBA.Edenview.Library.CSTimerImpl(ms);
        }
    }

    #region Static Factory
    static internal class Singleton
    {
        /// <summary>
        /// Keyed by the generic type argument, not the object's runtime type, so
        /// Register&lt;IFoo&gt;(x) is found only by Resolve&lt;IFoo&gt;().
        /// </summary>
        static private Dictionary<Type, object> singletonMap = new Dictionary<Type, object>();

        static internal bool Register<T>(T obj) where T : class
        {
            var type = typeof(T);

            // The first registration for a type is kept; a later one is logged and rejected with
            // false.
            if (singletonMap.ContainsKey(type))
            {
                FSLogger.Debug("Type is Already Registered. Type = " + type.Name);
                return false;
            }
            singletonMap[type] = obj;
            return true;
        }

        static internal T Resolve<T>() where T : class
        {
            object retValue = null;

            if (!singletonMap.TryGetValue(typeof(T), out retValue))
            {
                FSLogger.Debug("No Instance Found. Type = " + typeof(T).Name);
            }
            // Returns null when nothing is registered for T.
            return retValue as T;
        }
    }
    #endregion
}
