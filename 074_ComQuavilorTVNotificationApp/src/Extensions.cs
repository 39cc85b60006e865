/*
 * Extension helpers used across the app for view teardown, reading bundles from notification
 * events, taking the last element of a sequence, text checks, service display names and URI
 * checks. Each helper is static and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Tizen.Applications.NotificationEventListener;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Utility;

using Com.Quavilor.TV.NotificationApp.Models;
using Tizen.TV.System;

namespace Com.Quavilor.TV.NotificationApp
{
    public static class Extensions
    {
        /// <summary>
        /// Detaches the view from its parent before disposing it; null is ignored.
        /// </summary>
        public static void UnparentAndDispose(this View v)
        {
            if (v != null)
            {
                v.Unparent();
                v.Dispose();
                v = null;
            }
        }

        /// <summary>
        /// Any exception from GetExtraData becomes false with a null bundle.
        /// </summary>
        public static bool TryGetExtraData(this NotificationEventArgs e, string key, out Tizen.Applications.Bundle extraData)
        {
            try
            {
                extraData = e.GetExtraData(key);
                return true;
            }
            catch (Exception)
            {
                extraData = null;
            }
            return false;
        }

        /// <summary>
        /// Tries vd_details first and falls back to service_id; returns false only when neither can
        /// be read.
        /// </summary>
        public static bool TryGetVDDetails(this NotificationEventArgs e, out Tizen.Applications.Bundle vdDetails)
        {
            if (e.TryGetExtraData("vd_details", out vdDetails))
                return true;

            return e.TryGetExtraData("service_id", out vdDetails);
        }

        /// <summary>
        /// Lists are read by index, e.g. [1, 2, 3] gives 3, and other sequences are walked to the
        /// end. A null source throws ArgumentNullException, and an empty one of either kind throws
        /// a plain Exception.
        /// </summary>
        public static TSource GetLast<TSource>(this IEnumerable<TSource> source)
        {
            if (source == null)
            {
                throw new ArgumentNullException();
            }

            if (source is IList<TSource> list)
            {
                int count = list.Count;
                if (count > 0)
                {
                    return list[count - 1];
                }
            }
            else
            {
                using (IEnumerator<TSource> enumerator = source.GetEnumerator())
                {
                    if (enumerator.MoveNext())
                    {
                        TSource current;
                        do
                        {
                            current = enumerator.Current;
                        }
                        while (enumerator.MoveNext());
                        return current;
                    }
                }
            }
            throw new Exception();
        }

        /// <summary>
        /// True for null, "" and whitespace-only text such as "  ".
        /// </summary>
        public static bool IsNullorEmptyOrWhiteSpace(this string s)
        {
            return string.IsNullOrEmpty(s) || string.IsNullOrWhiteSpace(s);
        }

        /// <summary>
        /// Null or empty text becomes a single space, while whitespace-only text is returned
        /// unchanged.
        /// </summary>
        public static string SetValidText(this string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return " ";
            }
            return s;
        }

        /// <summary>
        /// Uses the localized string for service_name_sid when it resolves to non-empty text; a
        /// missing sid, an empty result or a lookup exception falls back to service_name, and null
        /// info gives null.
        /// </summary>
        public static string GetTranslatedName(this ServiceInfo info)
        {
            if (info == null)
            {
                NotiLogger.Error("info is null !!");
                return null;
            }
            if (!string.IsNullOrEmpty(info.service_name_sid))
            {
                try
                {
                    var res = NotificationAppTextResources.Resources.ResourceManager.GetString(info.service_name_sid);
                    if (string.IsNullOrEmpty(res))
                    {
                        NotiLogger.Error("ResourceManager returned Null or Empty string. SID : " + info.service_name_sid);
                        res = info.service_name;
                    }
                    return res;
                }
                catch (Exception)
                {
                    NotiLogger.Error("Failed to get the value from ResourceManager. SID : " + info.service_name_sid);
                }
            }
            return info.service_name;
        }

        /// <summary>
        /// Any text starting with "http", https included, passes without further checks; anything
        /// else must be an existing file path.
        /// </summary>
        public static bool IsValidUri(this string uri)
        {
            if (String.IsNullOrEmpty(uri))
            {
                return false;
            }
            else if (uri.StartsWith("http"))
            {
                return true;
            }
            return File.Exists(uri);
        }
    }
}
