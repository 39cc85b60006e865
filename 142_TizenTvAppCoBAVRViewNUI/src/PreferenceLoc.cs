/*
 * A process-wide key/value store kept in a static dictionary. Set adds or overwrites a value and
 * then raises the preference change event with the key. Each getter returns its own default ("",
 * -1, false) for a null or empty key or a missing key. Values are stored as object and cast on
 * read, so the getter must match the stored type.
 */
using System;
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class PreferenceLoc
    {
        private static Dictionary<string, object> PreferenceDict = new Dictionary<string, object>();

        public static void Set(string key, object value)
        {
            // Null or empty keys are rejected; a null key would otherwise make the dictionary
            // throw.
            if (String.IsNullOrEmpty(key))
            {
                CommLogger.Error("empty Key!");
                return;
            }


            if (!PreferenceDict.ContainsKey(key))
            {
                PreferenceDict.Add(key, value);
            }
            else
            {
                PreferenceDict[key] = value;
            }

            // Fires on every accepted Set, even if the value is unchanged, and passes only the
            // key.
            EventMgr.Instance.OnPreferenceLocChangeCbEvent(key);
        }

        public static bool Contains(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                CommLogger.Error("empty Key!");
                return false;
            }
            return PreferenceDict.ContainsKey(key);
        }

        public static string GetString(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                CommLogger.Error("empty Key!");
                return "";
            }

            // A stored null comes back as null, not "", and a non-string value throws
            // InvalidCastException.
            if(PreferenceDict.ContainsKey(key))
                return (string)PreferenceDict[key];

            return "";
        }

        public static int GetInt(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                CommLogger.Error("empty Key!");
                return -1;
            }

            // The default -1 can't be told apart from a stored -1; use Contains for that.
            if (PreferenceDict.ContainsKey(key))
                return (int)PreferenceDict[key];

            return -1;
        }

        public static bool GetBool(string key)
        {
            if (String.IsNullOrEmpty(key))
            {
                CommLogger.Error("empty Key!");
                return false;
            }

            if (PreferenceDict.ContainsKey(key))
                return (bool)PreferenceDict[key];

            return false;
        }

        public static void Remove(string key)
        {

            if (String.IsNullOrEmpty(key))
            {
                CommLogger.Error("empty Key!");
                return;
            }

            // Removing raises no change event, and a missing key is a no-op.
            if (PreferenceDict.ContainsKey(key))
                PreferenceDict.Remove(key);
        }
    }



}
