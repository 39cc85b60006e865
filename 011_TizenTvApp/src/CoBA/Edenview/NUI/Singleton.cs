/*
 * Keeps one shared object per type in a static dictionary keyed by the generic type argument.
 * Register stores the first object for a type and refuses later ones by returning false. Resolve
 * looks the type up and returns null, after a debug log, when nothing was registered.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI.Component;
using Tizen.TV.Service.CoBA.BusinessData.BI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.ViewPlugin.Page;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public static class Singleton
    {
        public static Dictionary<Type, object> singletonMap = new Dictionary<Type, object>();

        public static bool Register<T>(T obj) where T : class
        {
            // The key is the static type argument, not the object's runtime type, so an object
            // registered as a base type resolves only through that same base type.
            var type = typeof(T);
            if (singletonMap.ContainsKey(type))
            {
                FSLogger.DebugC("Type is Already Registered. Type = " + type.Name);
                return false;
            }

            singletonMap[type] = obj;
            return true;
        }

        public static T Resolve<T>() where T : class
        {
            object instance = null;
            if (!singletonMap.TryGetValue(typeof(T), out instance))
            {
                FSLogger.DebugC("No Instance Found. Type = " + typeof(T).Name);
            }
            return instance as T;
        }
    }
}
