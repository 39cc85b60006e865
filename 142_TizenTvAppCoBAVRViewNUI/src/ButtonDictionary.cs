/*
 * Keeps two lookups for the buttons of one view: NameDictionary maps a key name to a second name,
 * and BtnInfoDictionary maps names to ButtonInfo objects. GetBtnInfo with isOrigname false chains
 * the two, resolving the key through GetName and then fetching the ButtonInfo stored under the
 * resulting name; the focus code finds its buttons this way. Clear empties both so the next view
 * can register its own buttons.
 */
using System.Collections.Generic;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class ButtonDictionary
    {
        Dictionary<string, string> NameDictionary = new Dictionary<string, string>();
        Dictionary<string, ButtonInfo> BtnInfoDictionary = new Dictionary<string, ButtonInfo>();

        /// <summary>
        /// 버튼 이름 추가
        /// <para> "Home" : "ctrl-back.svg" </para>
        /// </summary>
        public void Add(string name, string BtnName)
        {
            // A duplicate key is logged and ignored only when both arguments are non-null;
            // otherwise the check is skipped and Dictionary.Add decides, throwing on a null name
            // or an existing key.
            if (name != null && BtnName != null)
            {
                if (NameDictionary.ContainsKey(name))
                {
                    CommLogger.Error("Contains Key " + name + "!");
                    return;
                }
            }
            NameDictionary.Add(name, BtnName);
        }

        /// <summary>
        /// Item List Clear
        /// <para> per View </para>
        /// </summary>
        public void Clear()
        {
            BtnInfoDictionary.Clear();
            NameDictionary.Clear();
        }

        /// <summary>
        /// 버튼 정보 추가
        /// </summary>
        public void Add(string name, ButtonInfo BtnInfo)
        {
            // Same rule as the name overload: the duplicate check runs only when both arguments
            // are non-null, otherwise Dictionary.Add throws on a null or existing name.
            if (name != null && BtnInfo != null)
            {
                if (BtnInfoDictionary.ContainsKey(name))
                {
                    CommLogger.Error("Contains Key " + name + "!");
                    return;
                }
            }

            BtnInfoDictionary.Add(name, BtnInfo);
        }
        /// <summary>
        /// 버튼 이름 리턴
        /// </summary>
        public string GetName(string name)
        {
            if (NameDictionary != null && NameDictionary.Count > 0 && NameDictionary.ContainsKey(name))
            {
                return NameDictionary[name];
            }
            else
                return null;
        }
        /// <summary>
        /// 버튼 정보 리턴
        /// </summary>
        public ButtonInfo GetBtnInfo(string name, bool isOrigname = true)
        {
            if (BtnInfoDictionary != null && BtnInfoDictionary.Count > 0)
            {
                if (!isOrigname)
                {
                    string t_name = "";
                    // Example: after Add("Home", "ctrl-back.svg"), GetBtnInfo("Home", false)
                    // indexes BtnInfoDictionary with "ctrl-back.svg"; that resolved name is
                    // indexed without a key check, so it must have been added there.
                    t_name = GetName(name);
                    if (t_name == null)
                    {
                        return null;
                    }
                    return BtnInfoDictionary[t_name];
                }
                else
                {
                    // Checks and indexes BtnInfoDictionary directly by the given name.
                    if (!BtnInfoDictionary.ContainsKey(name))
                    {
                        return null;
                    }
                    return BtnInfoDictionary[name];
                }
            }
            else
                return null;
        }
    }
}
