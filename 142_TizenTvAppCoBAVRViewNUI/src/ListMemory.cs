/*
 * Keeps one remembered list focus as a "type:index" string under a single preference key and reads
 * it back as a type and integer index. Rember clears any old entry before writing, so only the
 * latest value is held. GetMemory returns false, with type null and index 0, when the key is
 * missing, the value is null, or the text does not split into exactly two parts.
 */
using Tizen.Applications;
using System;

/// <summary>
/// memory last focus item 
/// </summary>
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class ListMemory
    {
        private static readonly string ListFocMemory = "list.focus.memory";
        private static readonly int MAX_ITEM_COUNT = 2;

        public static void Remove()
        {
            if (Preference.Contains(ListFocMemory))
            {
                CommLogger.Error("Remove " + ListFocMemory);
                Preference.Remove(ListFocMemory);
            }
        }

        public static void Rember(string index, string type)
        {
            Remove();

            // For example, type "movie" and index "3" are stored as "movie:3"; a type containing
            // ':' makes GetMemory reject the value.
            string remember = type + ":" + index;
            Preference.Set(ListFocMemory, remember);
            CommLogger.Error("Has remembered : " + remember);
        }

        public static bool GetMemory(out string type, out int index)
        {
            type = null;
            index = 0;

            if (!Preference.Contains(ListFocMemory))
            {
                CommLogger.Error("Not Exisit " + ListFocMemory);
                return false;
            }

            string rememver = Preference.Get<string>(ListFocMemory);
            if (rememver != null)
            {
                // A value without a colon falls through to return false.
                if (rememver.Contains(":"))
                {
                    string[] rememberArr = rememver.Split(':');
                    // For example, "a:b:1" splits into three parts and is rejected.
                    if (rememberArr.Length > MAX_ITEM_COUNT)
                    {
                        CommLogger.Error("Please check " + ListFocMemory + " data format!!");
                        return false;
                    }

                    // int.TryParse fails if the part after the colon is not a whole number or is
                    // outside the int range; index is then left at 0.
                    if (!int.TryParse(rememberArr[1], out index))
                    {
                        CommLogger.Error("Please check " + ListFocMemory + " data format!!");
                        return false;
                    }

                    type = rememberArr[0];
                    return true;
                }
            }

            return false;
        }
    }
}
