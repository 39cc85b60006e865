/*
 * Builds the option-view button layout. GetLayoutInfo takes the button list supplied by MbrLayout,
 * looks each button up in descriptions read from the OptionButtons resource file, and fills
 * ButtonList, ButtonDictionary, DefaultFocus, FirstBtn and LastBtn. The file is read into
 * ButtonsDescDictionary when Instance is first read, so lookups depend on that load having
 * succeeded. GetContent splits one description into head:content lines and Parse maps each line
 * onto a ButtonInfo. CheckButtonList then trims dividers and picks the first, last and
 * default-focus buttons.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class LayoutInfomation
    {
        public string Name { get; set; } = null;
        public string DefaultFocus { get; set; } = null;
        public string FirstBtn { get; set; } = null;
        public string LastBtn { get; set; } = null;
        public ButtonDictionary ButtonDictionary { get; set; } = new ButtonDictionary();

        public List<string> ButtonList { get; set; } = new List<string>();

        public Dictionary<string, string> ButtonsDescDictionary = new Dictionary<string, string>();
        /// <summary>
        /// GetLayoutInfo only proceeds when ViewTypes.realPadType equals one of these entries.
        /// </summary>
        private readonly string[] MbrLayouts = { ResourceDef.LayoutMBROPTDefault,
                                                 ResourceDef.LayoutMBROPTDefaultKR,
                                                 ResourceDef.LayoutMRBOPTDefaultUS,
                                                 ResourceDef.LayoutMRBOPTDefaultEU,
                                                 ResourceDef.LayoutDirecTVContent,
                                                 ResourceDef.LayoutDirecTVUI,
                                                 ResourceDef.LayoutS3377EPG,
                                                 ResourceDef.LayoutDish,
                                                 ResourceDef.LayoutATT,
                                                 ResourceDef.LayoutVerizon,
                                                 ResourceDef.LayoutOllehTV_C3478,
                                                 ResourceDef.LayoutOllehTV_C5248,
                                                 ResourceDef.LayoutC5248Content,
                                                 ResourceDef.LayoutC5248UIColor,
                                                 ResourceDef.LayoutC5248UINoColor,
                                                 ResourceDef.LayoutC3478UI,
                                                 ResourceDef.LayoutC3478Content,
                                                 ResourceDef.LayoutMBROptBDDefault,
                                                 ResourceDef.LayoutMRBOPTUHDBDDEFAULT,
                                                 ResourceDef.LayoutMBROptHTSDefault,
                                                 ResourceDef.LayoutMBROPTXbox,
                                                 ResourceDef.LayoutMbrOptOthers
                                               };

        private static LayoutInfomation instance = null;
        /// <summary>
        /// On first read, the getter creates the instance and loads the button file. A failed load
        /// is only logged, and the instance is still returned with an empty description table.
        /// Setting null makes the next read build a new instance and read the file again.
        /// </summary>
        public static LayoutInfomation Instance
        {
            get
            {
                if (LayoutInfomation.instance == null)
                {
                    LayoutInfomation.instance = new LayoutInfomation();
                    if (!LayoutInfomation.instance.GetButtonsConfig())
                    {
                        CommLogger.Error("Config file read error, Check Config file!");
                    }
                }
                return instance;
            }
            set
            {
                LayoutInfomation.instance = value;
            }
        }
        /// <summary>
        /// Head names are compared case-sensitively. An unknown head is logged but does not make
        /// GetContent fail. Numeric heads use the invariant culture, so "1.5" gives focusScale 1.5
        /// whatever the device locale. Non-numeric text throws FormatException, and nothing in this
        /// class catches it.
        /// </summary>
        private void Parse(ref ButtonInfo btnInfo, string head, string content)
        {
            if (head == "name")
            {
                btnInfo.BtnName = content;
            }
            else if (head == "image")
            {
                // Image names are relative to images/CONTROL_UI, so "a.png" becomes LocalResPath +
                // "images/CONTROL_UI/a.png".
                btnInfo.Image = ResourceDef.LocalResPath + "images/CONTROL_UI/" + content;
            }
            else if (head == "focImage")
            {
                btnInfo.FocImage = ResourceDef.LocalResPath + "images/CONTROL_UI/" + content;
            }
            else if (head == "type")
            {
                btnInfo.type = content;
            }
            else if (head == "planeType")
            {
                btnInfo.planeType = content;
            }
            else if (head == "attr")
            {
                btnInfo.attr = content;
            }
            else if (head == "keycode")
            {
                // GetContent runs after GetLayoutInfo's initializer sets the key code from
                // MbrLayout and IsMbrCode to true, so a keycode line in the file overrides both.
                // Title and tts lines likewise override the MbrLayout text.
                btnInfo.KeyCode = Convert.ToInt32(content, CultureInfo.InvariantCulture);
                btnInfo.IsMbrCode = false;
            }
            else if (head == "focusScale")
            {
                btnInfo.focusScale = Convert.ToSingle(content, CultureInfo.InvariantCulture);
            }
            else if (head == "plane_preset")
            {
                btnInfo.planePreset = content;
            }
            else if (head == "icon_preset")
            {
                btnInfo.iconPreset = content;
            }
            else if (head == "tts")
            {
                btnInfo.Tts = content;
            }
            else if (head == "title")
            {
                btnInfo.Title = content;
            }
            else if (head == "width")
            {
                btnInfo.Width = Convert.ToInt32(content, CultureInfo.InvariantCulture);
            }
            else if (head == "height")
            {
                btnInfo.height = Convert.ToInt32(content, CultureInfo.InvariantCulture);
            }
            else if (head == "textWidth")
            {
                btnInfo.TextWidth = Convert.ToInt32(content, CultureInfo.InvariantCulture);
            }
            else if (head == "textHeight")
            {
                btnInfo.TextHeight = Convert.ToInt32(content, CultureInfo.InvariantCulture);
            }
            else if (head == "textSize")
            {
                btnInfo.TextSize = Convert.ToInt32(content, CultureInfo.InvariantCulture);
            }
            else
            {
                CommLogger.Error(head + ", " + content);
                CommLogger.Error("Error Format: Please check the button file !");
            }
        }

        /// <summary>
        /// Trim removes these characters only at the ends, and all '(' are removed first, then ')',
        /// then '/'. For example "(POWER)" becomes "POWER)" and then "POWER". Inner characters
        /// stay. Both file section keys and lookup names pass through here, so the two forms match.
        /// </summary>
        private void Transfer(ref string name)
        {
            if (name.Contains("("))
            {
                name = name.Trim('(');
            }
            if (name.Contains(")"))
            {
                name = name.Trim(')');
            }
            if (name.Contains("/"))
            {
                name = name.Trim('/');
            }
        }

        /// <summary>
        /// The file is a sequence of sections: a "[Key]" line, any number of head:content lines,
        /// then a line containing "[End]". Blank and whitespace-only lines are skipped. The table
        /// is cleared first, so a reload replaces rather than merges.
        /// </summary>
        private bool GetButtonsConfig()
        {

            string fileButton = ResourceDef.LocalResPath + "button/OptionButtons";
            CommLogger.Debug(fileButton ?? "");
            if (!File.Exists(fileButton))
            {
                CommLogger.Error("Not Exisit this " + fileButton);
                return false;
            }

            ButtonsDescDictionary.Clear();
            FileStream fs = new FileStream(fileButton, FileMode.Open, FileAccess.Read);
            StreamReader sr = new StreamReader(fs);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            string keyName = "";
            string valueName = "";
            string sline = sr.ReadLine();
            while (sline != null)
            {
                if (!string.IsNullOrWhiteSpace(sline))
                {
                    if (sline.Contains("[") && sline.Contains("]") && !sline.Contains("[End]"))
                    {
                        // The length argument is the index of ']' minus one, which gives the
                        // bracketed text when '[' is the first character. For example "[POWER]"
                        // has ']' at 6, so Substring(1, 5) gives "POWER".
                        keyName = sline.Substring(sline.IndexOf('[') + 1, sline.IndexOf(']') - 1);
                        Transfer(ref keyName);
                    }
                    else if (sline.Contains("[End]"))
                    {
                        CommLogger.Debug("Add: " + keyName);
                        CommLogger.Debug("Add: " + valueName);
                        CommLogger.Debug("-------------------------");
                        // Dictionary.Add throws ArgumentException on a repeated key. keyName is
                        // not reset here, so an "[End]" without a new header adds the previous key
                        // again.
                        ButtonsDescDictionary.Add(keyName, valueName);
                        valueName = "";
                    }
                    else
                    {
                        // Lines are rejoined with "\r\n" so GetContent's StringReader can split
                        // them back. Since blank lines were skipped, each stored line is
                        // non-empty.
                        valueName += sline;
                        valueName += "\r\n";
                    }
                }
                sline = sr.ReadLine();
            }

            sr.Close();
            fs.Close();
            return true;
        }

        /// <summary>
        /// Returns false for a null name, an unknown name, or a line that does not have exactly one
        /// colon with text on both sides. Pairs before a bad line have already been applied to
        /// btnInfo. For example "width:200" sets Width to 200, while "image:a:b" splits into three
        /// parts and is rejected.
        /// </summary>
        private bool GetContent(string name, ref ButtonInfo btnInfo)
        {
            if (name == null)
            {
                CommLogger.Error("Button name is null!");
                return false;
            }

            /* Transfer the name */
            Transfer(ref name);

            if (!ButtonsDescDictionary.ContainsKey(name))
            {
                CommLogger.Error("The Button Dictionary Key is not contain: " + name + "!");
                return false;
            }

            StringReader st = new StringReader(ButtonsDescDictionary[name]);
            string sline = st.ReadLine();
            while (sline != null)
            {
                if (!sline.Contains(":"))
                {
                    CommLogger.Error("Error Format: Please check the button file " + name + "!");
                    return false;
                }
                string[] strArry = sline.Split(':');
                if (strArry.Length > 2)
                {
                    CommLogger.Error("Error Format: Please check the button file " + name + "!");
                    return false;
                }
                if (string.IsNullOrEmpty(strArry[0]) || string.IsNullOrEmpty(strArry[1]))
                {
                    CommLogger.Error("Error Format: Please check the button file " + name + "!");
                    return false;
                }

                Parse(ref btnInfo, strArry[0], strArry[1]);
                sline = st.ReadLine();
            }

            st.Close();
            return true;
        }

        /// <summary>
        /// After a removal, i is not advanced, so the item that shifts into that slot is checked
        /// next. For example [Divider, A_BTN, Divider, X, B_BTN, Divider]: the leading Divider is
        /// removed; the next Divider is removed because X lacks "_BTN"; the trailing Divider is
        /// removed and the loop stops, leaving [A_BTN, X, B_BTN].
        /// </summary>
        private void CheckButtonList(bool setFocus)
        {
            if (ButtonList.Count < 1)
            {
                CommLogger.Error("The Layout " + Name + " from Mbr side may have issue!");
            }
            else
            {
                /* Remove Illegal Divider */
                CommLogger.Error("-----------------------------------");
                int i = 0;
                while (i < ButtonList.Count)
                {
                    CommLogger.Debug(String.Format("** {0}, {1}", i, ButtonList[i]));
                    // Repeated leading dividers are all removed, because each removal re-checks
                    // index 0.
                    if (i == 0 && ButtonList[i] == ResourceDef.Divider)
                    {
                        ButtonList.RemoveAt(i);
                        CommLogger.Debug("Remove Divider!");
                        continue;
                    }
                    else if (i == ButtonList.Count - 1 && ButtonList[i] == ResourceDef.Divider)
                    {
                        CommLogger.Debug("Remove Divider!");
                        ButtonList.RemoveAt(i);
                        break;
                    }
                    else if (ButtonList[i] == ResourceDef.Divider)
                    {
                        // i-1 and i+1 are in range here, because the first and last positions were
                        // handled by the branches above.
                        if (!ButtonList[i - 1].Contains("_BTN") || !ButtonList[i + 1].Contains("_BTN"))
                        {
                            CommLogger.Debug("Remove Divider! " + ButtonList[i - 1] + ", " + ButtonList[i] + " ," + ButtonList[i + 1]);
                            ButtonList.RemoveAt(i);
                            continue;
                        }
                        else
                        {
                            CommLogger.Error(ButtonList[i] ?? "");
                        }
                    }
                    else
                    {
                        CommLogger.Error(ButtonList[i] ?? "");
                    }

                    i++;
                }

                if (ButtonList.Count < 1)
                {
                    CommLogger.Error("The Layout " + Name + " from Mbr side may have issue!");
                }
                else
                {
                    FirstBtn = ButtonList[0];
                    LastBtn = ButtonList[ButtonList.Count - 1];
                    // setFocus is true when GetLayoutInfo already matched MbrLayout's default
                    // focus. Otherwise the first remaining entry becomes the default.
                    if (!setFocus)
                    {
                        DefaultFocus = FirstBtn;
                    }

                    CommLogger.Error("-----------------------------------");
                    CommLogger.Error("Name: " + Name + ", Default: " + DefaultFocus + ", First: " + FirstBtn + ", Last: " + LastBtn);
                    CommLogger.Error("-----------------------------------");
                }
            }
        }
        private bool CheckMbrDownloadLayout()
        {
            for (int i = 0; i < MbrLayouts.Length; i++)
            {
                if (ViewTypes.realPadType == MbrLayouts[i])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the current pad type is listed in MbrLayouts. CheckMbrDownloadLayout
        /// performs the same test.
        /// </summary>
        private bool IsDownloadAbleLayout()
        {
            for (int i = 0; i < MbrLayouts.Length; i++)
            {
                if (ViewTypes.realPadType == MbrLayouts[i])
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The view type must be E_VIEW_OPTION, the pad type must be listed in MbrLayouts, and
        /// MbrLayout must load its info, in that order. A false return after the clears leaves
        /// ButtonList and ButtonDictionary holding only the buttons added so far.
        /// </summary>
        public bool GetLayoutInfo()
        {
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
            {
                CommLogger.Error(string.Format("Not support download type: {0}", ViewTypes.viewType));
                return false;
            }

            if (!IsDownloadAbleLayout())
            {
                CommLogger.Error("Not support download type: " + ViewTypes.realPadType);
                return false;
            }
            else if (!MbrLayout.Instance.GetMbrLayoutInfo())
            {
                CommLogger.Error("Get MbrLayout Info fail!");
                return false;
            }

            // Stays false unless some kept button's Name equals MbrLayout's defaultFocus.
            bool hadDefaultFocus = false;
            if (MbrLayout.Instance.buttonList != null)
            {
                ButtonList.Clear();
                ButtonDictionary.Clear();
                Name = MbrLayout.Instance.name;
                if (string.IsNullOrEmpty(Name))
                {
                    CommLogger.Error("Error: Mbr Side give wrong format layout!!");
                    return false;
                }

                for (int i = 0; i < MbrLayout.Instance.buttonList.Count; i++)
                {
                    if (string.IsNullOrEmpty(MbrLayout.Instance.buttonList[i].Name))
                    {
                        CommLogger.Error("Error: Mbr Side give wrong format layout!!");
                        return false;
                    }
                    // Dividers go into ButtonList as they are, with no file lookup.
                    // CheckButtonList decides later whether they stay.
                    if (MbrLayout.Instance.buttonList[i].Name == ResourceDef.Divider)
                    {
                        ButtonList.Add(MbrLayout.Instance.buttonList[i].Name);
                        continue;
                    }
                    ButtonInfo btn = new ButtonInfo
                    {
                        Name = MbrLayout.Instance.buttonList[i].Name,
                        Title = MbrLayout.Instance.buttonList[i].Text,
                        Tts = MbrLayout.Instance.buttonList[i].Text,
                        KeyCode = MbrLayout.Instance.buttonList[i].KeyCode,
                        IsMbrCode = true,
                    };

                    // Any button missing from the file, or with a malformed description, rejects
                    // the whole layout.
                    if (!GetContent(MbrLayout.Instance.buttonList[i].Name, ref btn))
                    {
                        /* Button is not normal key, should return this layout */
                        CommLogger.Error("Error: Get wrong content info please check button file " + btn.Name + "!");
                        return false;
                    }

                    /* During BaseUI V and BrowserUI, if current UI plane is BaseUI V and open the Menu, it will get BACK Key.
                       But according to MBR's decision,VRView should prepare a Back button to respond.
                       Therefore,we have to filter out the Back key.*/
                    if (KeyPadCheck.CheckDisusedKeys(btn.BtnName, true))
                    {
                        // Buttons rejected by KeyPadCheck.CheckDisusedKeys are dropped after the
                        // lookup. They appear in neither list and cannot become DefaultFocus.
                        continue;
                    }
                    // ButtonList holds BtnName from the file's name line, not MbrLayout's Name.
                    // ButtonDictionary receives both a BtnName-to-Name pair and a
                    // Name-to-ButtonInfo pair.
                    ButtonList.Add(btn.BtnName);
                    ButtonDictionary.Add(btn.BtnName, btn.Name);
                    ButtonDictionary.Add(btn.Name, btn);

                    // The match uses MbrLayout's Name but stores the BtnName. If several buttons
                    // match, the last one wins.
                    if (btn.Name == MbrLayout.Instance.defaultFocus)
                    {
                        DefaultFocus = btn.BtnName;
                        hadDefaultFocus = true;
                    }
                }
            }
            // When MbrLayout's buttonList is null, nothing was cleared, so this check sees
            // whatever an earlier call left.
            if (ButtonList.Count < 1)
            {
                CommLogger.Error("Error: Mbr Side give wrong format layout!!");
                return false;
            }

            CheckButtonList(hadDefaultFocus);
            return true;
        }
    }
}
