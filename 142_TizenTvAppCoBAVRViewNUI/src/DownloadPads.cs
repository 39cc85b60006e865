/*
 * Builds a pad of buttons and dividers inside a bottom layout, following the ordered button names
 * in LayoutInfomation, and tears that pad down again. OnCreate walks the names in order. Divider
 * entries become line rectangles. Image and image-title entries go through CreatePadButton, which
 * may place a left blank, reuses a CacheButtons entry or builds and caches a new button, and
 * records the blank. Each resulting button is bound to its ButtonInfo and attached to a tap
 * detector whose handler moves focus from FocusMgr's current button to the tapped one. OnDestory
 * releases the tap, clears focus and disposes dividers and blanks.
 */
using System;
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using static Tizen.TV.FLUX.FluxView;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Derives from Buttons, whose helpers createLineRect, CreateBlankRect, createIconButton,
    /// createIconTextButton and IsCreateBlankInPortrait build the views placed here.
    /// </summary>
    internal class DownloadPads : Buttons
    {
        /// <summary>
        /// Every item is added to BottomParent; TopParent is only stored. If ButtonList is null it
        /// returns before FocusMgr.Instance.OnCreate runs.
        /// </summary>
        public void OnCreate(Layout TopParent, Layout BottomParent, TypeDef.Direction dir, bool isLandscapeMode, bool isCreateToggle = true
            , TypeDef.UPKeySwitchMode mode = TypeDef.UPKeySwitchMode.Default, uint setfocustime = 0)
        {
            CommLogger.Error(string.Format("------ << OnCreate: {0} {1} {2} >> ------", TopParent, BottomParent, dir));

            // Layout decisions below read KeyPadCheck.IsLandScapeMode, not this stored flag.
            isLandScape = isLandscapeMode;
            upKeySwMode = mode;

            topLayout = TopParent;
            bottomLayout = BottomParent;

            if (null == LayoutInfomation.Instance.ButtonList)
            {
                CommLogger.Error("Button List is null!!");
                return;
            }

            // i counts every entry, including skipped names and dividers, and also selects which
            // entry may get left-aligned text.
            for (int i = 0; i < LayoutInfomation.Instance.ButtonList.Count; i++)
            {
                string btnName = LayoutInfomation.Instance.ButtonList[i];
                if (string.IsNullOrEmpty(btnName))
                {
                    CommLogger.Error("Error Name " + btnName + "!!");
                    continue;
                }

                ButtonInfo btnInfo = null;
                // Divider entries have no ButtonInfo, so btnInfo stays null and is read only in
                // the non-divider branches.
                if (btnName != ResourceDef.Divider)
                {
                    btnInfo = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(btnName);
                    if (null == btnInfo)
                    {
                        CommLogger.Error("BUTTON: Error Button Info " + btnName + "!!");
                        continue;
                    }
                }

                Layout nextLayout = BottomParent;

                if (btnName == ResourceDef.Divider)
                {
                    // Dividers are 15 units wide and 7 high.
                    int width = 15;
                    int height = 7;
                    Divider div = createLineRect(nextLayout, width, height);
                    dividerList.Add(div);
                }
                else if (btnInfo.type == ResourceDef.BtnTypeImg || btnInfo.type == ResourceDef.BtnTypeImgTitle)
                {
                    CustomButton btn = null;
                    // Left-aligned text applies only when entry 0 is a button, in portrait, in the
                    // option view, with that pad type. If entry 0 is a divider, no button gets it.
                    if (!KeyPadCheck.IsLandScapeMode &&
                        ViewTypes.realPadType == ResourceDef.LayoutMRBOPTUHDBDDEFAULT &&
                        ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION &&
                        i == 0)
                    {
                        btn = CreatePadButton(nextLayout, btnName, dir, CustomButton.TextAlign.Left);
                    }
                    else
                    {
                        btn = CreatePadButton(nextLayout, btnName, dir, CustomButton.TextAlign.Mid);
                    }

                    // CreatePadButton returns null on lookup failures, unsupported types or a
                    // duplicate blank key, and then the button is neither bound nor tracked.
                    if (btn != null)
                    {
                        // Binding the view to its ButtonInfo lets OnDetected find the focused
                        // button from FocusMgr's name.
                        btnInfo.btnObj = btn;

                        tap?.Attach(btn);
                        buttonList.Add(btn);

                        // In portrait the unit size is forced to 7x7 after creation, over the 6x6
                        // that CreatePadButton may set. Icon sizes keep the values set there.
                        if (!KeyPadCheck.IsLandScapeMode)
                        {
                            btn.UnitSizeWidth = 7;
                            btn.UnitSizeHeight = 7;
                            nextLayout.UpdateLayout();
                        }
                    }
                }
                else
                {
                    CommLogger.Error("BUTTON: Please check your config file, not support this type now ," + btnName + ":" + btnInfo.type + " !!");
                }
            }

            // Runs after the loop, so every successful button already has its btnObj bound.
            FocusMgr.Instance.OnCreate();
        }

        /// <summary>
        /// Each divider is unparented before disposal so it leaves the layout first. Afterwards the
        /// list is null, not just empty.
        /// </summary>
        private void destoryDividers()
        {
            #region dividers
            if (null != dividerList)
            {
                for (int i = 0; i < dividerList.Count; ++i)
                {
                    if (null != dividerList[i])
                    {
                        dividerList[i].Unparent();
                        dividerList[i].Dispose();
                        dividerList[i] = null;
                    }
                }

                dividerList.Clear();
                dividerList = null;
            }
            #endregion
        }

        /// <summary>
        /// Only the left and right blank layouts of each BlankInfo are disposed. blankDictionary
        /// holds the same BlankInfo objects, so it is just cleared.
        /// </summary>
        private void destoryBlanks()
        {
            #region blanksInfo
            if (null != blanksInfo)
            {
                for (int i = 0; i < blanksInfo.Count; ++i)
                {
                    if (null != blanksInfo[i])
                    {
                        if (null != blanksInfo[i].leftBlankLayout)
                        {
                            blanksInfo[i].leftBlankLayout.Unparent();
                            blanksInfo[i].leftBlankLayout.Dispose();
                            blanksInfo[i].leftBlankLayout = null;
                        }

                        if (null != blanksInfo[i].rightBlankLayout)
                        {
                            blanksInfo[i].rightBlankLayout.Unparent();
                            blanksInfo[i].rightBlankLayout.Dispose();
                            blanksInfo[i].rightBlankLayout = null;
                        }
                    }
                }
                blanksInfo.Clear();
                blanksInfo = null;
            }
            #endregion

            #region blankDictionary
            if (null != blankDictionary)
            {
                blankDictionary.Clear();
                blankDictionary = null;
            }
            #endregion
        }

        /// <summary>
        /// Buttons are not disposed here. New ones were saved in CacheButtons and stay there for
        /// reuse by a later CreatePadButton.
        /// </summary>
        private void destoryCustBtnList()
        {
            #region buttonList
            if (null != buttonList)
            {
                buttonList.Clear();
                buttonList = null;
            }
            #endregion
        }

        /// <summary>
        /// The order is: stop focus handling and the tap detector, unfocus the current button, then
        /// release dividers, blanks and the button list. All three collections end up null.
        /// </summary>
        public void OnDestory()
        {
            FocusMgr.Instance.OnDestory();
            tap?.Dispose();

            // set the focus to false
            var currentFocusBtn = (CustomButton)CacheButtons.Instance.CurrentFocus;
            // The cached focus is cast to CustomButton, and ?. skips the unfocus step when nothing
            // is focused.
            currentFocusBtn?.OnSetFocus(currentFocusBtn, false);

            // destory layout
            destoryDividers();
            destoryBlanks();
            destoryCustBtnList();
        }

        #region pad button

        /// <summary>
        /// Returns the button added to parent, or null on error. A left blank goes before the
        /// button unless the name contains "_BTN" and directly follows a divider. Example: list
        /// [Divider, "PLAY_BTN"] gives curIndex 1 with a divider before it, so neeedLeftBlank
        /// becomes 0 and no blank is made. IndexOf finds the first match, so a repeated name is
        /// judged by its first position.
        /// </summary>
        private CustomButton CreatePadButton(Layout parent, string name, TypeDef.Direction dir, CustomButton.TextAlign textAlign = CustomButton.TextAlign.Mid)
        {
            if (string.IsNullOrEmpty(name))
            {
                CommLogger.Error("Error Button Name!!");
                return null;
            }

            CustomButton btn = null;

            // Allocated on every call, but stored only when a blank is recorded further down.
            BlankInfo blankInfo = new BlankInfo();

            if (null == LayoutInfomation.Instance.ButtonList)
            {
                CommLogger.Error("Error Button List!!");
                return null;
            }

            bool isCreate = false;

            // The default left blank width is 5 units; 0 disables the blank.
            int neeedLeftBlank = 5;
            int curIndex = LayoutInfomation.Instance.ButtonList.IndexOf(name);
            if (curIndex > 0)
            {
                if (name.Contains("_BTN"))
                {
                    if (LayoutInfomation.Instance.ButtonList[curIndex - 1] == ResourceDef.Divider)
                    {
                        neeedLeftBlank = 0;
                    }
                }
            }

            if (null == LayoutInfomation.Instance.ButtonDictionary)
            {
                CommLogger.Error("Error Button Dictionary!!");
                return null;
            }

            ButtonInfo btnInfo = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(name);
            if (null == btnInfo)
            {
                CommLogger.Error("Error Button Info!!");
                return null;
            }

            // Blank sizes, all 7 units high: in portrait, 2 units wide and only if
            // IsCreateBlankInPortrait allows it. In landscape, 4 wide (5 - 1) for the AOT model
            // with that pad type, otherwise 5.
            if (neeedLeftBlank > 0)
            {
                if (!KeyPadCheck.IsLandScapeMode)
                {
                    if (IsCreateBlankInPortrait())
                    {
                        blankInfo.leftBlankLayout = CreateBlankRect(parent, 2, 7);
                    }
                }
                else
                {
                    if (TVProductCheck.IsAOTModel() && ViewTypes.realPadType == ResourceDef.LayoutMRBOPTUHDBDDEFAULT)
                    {
                        blankInfo.leftBlankLayout = CreateBlankRect(parent, neeedLeftBlank - 1, 7);
                    }
                    else
                    {
                        blankInfo.leftBlankLayout = CreateBlankRect(parent, neeedLeftBlank, 7);
                    }
                }
            }

            CustomButton cacheBtn = null;
            // The cache is keyed by BtnName, the same key that Save uses below.
            cacheBtn = CacheButtons.Instance.Get(btnInfo.BtnName);

            if (cacheBtn != null)
            {
                isCreate = false;
                btn = cacheBtn;
                // A cached button already exists, so it is only re-added to the new parent.
                parent.Add(btn);

                if (!KeyPadCheck.IsLandScapeMode)
                {
                    // In portrait, AOT models with these two pad types get 6x6 unit and icon
                    // sizes. All other cases in portrait get 7x7.
                    if ((TVProductCheck.IsAOTModel() && (ViewTypes.realPadType == ResourceDef.LayoutMRBOPTUHDBDDEFAULT ||
                                                        ViewTypes.realPadType == ResourceDef.LayoutDirecTVContent)))
                    {
                        btn.UnitSizeWidth = 6;
                        btn.UnitSizeHeight = 6;
                        btn.IconHeight = 6;
                        btn.IconWidth = 6;
                        if (name == ResourceDef.BtnPlayBack)
                        {
                            textAlign = CustomButton.TextAlign.Right;
                        }
                    }
                    else
                    {
                        btn.UnitSizeWidth = 7;
                        btn.UnitSizeHeight = 7;
                        btn.IconHeight = 7;
                        btn.IconWidth = 7;
                    }

                    parent.UpdateLayout();
                }

                CommLogger.Error("[CACHE]: Using cache button");
            }
            else
            {
                isCreate = true;

                // Only image and image-title types can be built. Any other type returns null
                // before a blank is recorded or the button is cached.
                if (btnInfo.type == ResourceDef.BtnTypeImg || btnInfo.type == ResourceDef.BtnTypeImgTitle)
                {
                    // Sizes start from the config, lose 2 units each in portrait, and are then
                    // replaced, except for the Done button. Example: a 9x9 config in portrait
                    // gives 7x7 for Done, and 6x6 or 7x7 for the other buttons.
                    int width = btnInfo.Width;
                    int height = btnInfo.height;
                    if (!KeyPadCheck.IsLandScapeMode)
                    {
                        width -= 2;
                        height -= 2;
                    }

                    if (!KeyPadCheck.IsLandScapeMode && btnInfo.Name != ResourceDef.BtnDone)
                    {
                        if ((TVProductCheck.IsAOTModel() && (ViewTypes.realPadType == ResourceDef.LayoutMRBOPTUHDBDDEFAULT ||
                                                            ViewTypes.realPadType == ResourceDef.LayoutDirecTVContent)))
                        {
                            width = 6;
                            height = 6;
                            if (btnInfo.Name == ResourceDef.BtnPlayBack)
                            {
                                textAlign = CustomButton.TextAlign.Right;
                            }
                        }
                        else
                        {
                            width = 7;
                            height = 7;
                        }
                    }

                    // Image types get an icon-only button. Image-title types also pass title text,
                    // text box size, font size and textAlign.
                    if (btnInfo.type == ResourceDef.BtnTypeImg)
                    {
                        btn = createIconButton(parent, btnInfo.planeType,
                            btnInfo.planePreset, btnInfo.iconPreset,
                            btnInfo.BtnName, width, height, btnInfo.Image, btnInfo.focusScale, 1.0f, width, height);
                    }
                    else
                    {
                        btn = createIconTextButton(parent, btnInfo.planeType,
                            btnInfo.planePreset, btnInfo.iconPreset,
                        btnInfo.BtnName, width, height, btnInfo.Title, btnInfo.Image,
                        btnInfo.TextWidth, btnInfo.TextHeight, btnInfo.TextSize, btnInfo.focusScale, 1.0f, width, height, textAlign);
                    }
                }
                else
                {
                    CommLogger.Error("Please check your xml file, not support this type now ," + btnInfo.BtnName + ":" + btnInfo.type + " !!");
                    return null;
                }
            }

            // This uses the same condition that created leftBlankLayout, so a BlankInfo is
            // recorded only when a blank layout exists.
            if (neeedLeftBlank > 0)
            {
                if (KeyPadCheck.IsLandScapeMode || IsCreateBlankInPortrait())
                {
                    // A repeated BtnName makes the method return null even though the blank and
                    // button were already added to parent.
                    if (blankDictionary.ContainsKey(btnInfo.BtnName))
                    {
                        CommLogger.Error("The key has already in the dictionary " + btnInfo.Name + " - " + btnInfo.BtnName + ", Please check dictionary!!");
                        return null;
                    }

                    blanksInfo.Add(blankInfo);
                    blankDictionary.Add(btnInfo.BtnName, blankInfo);
                }
            }

            // Only newly built buttons are saved; cached ones are already stored under the same
            // name.
            if (isCreate)
            {
                CacheButtons.Instance.Save(btnInfo.BtnName, btn);
            }

            return btn;
        }

        /// <summary>
        /// Tap handler: moves focus from the current button to the tapped one, then sends its key
        /// and raises the exit event.
        /// </summary>
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error("OnDetected");
            CustomButton sendBtn = e.View as CustomButton;
            if (null == sendBtn)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }

            CommLogger.Error(sendBtn.Name + " click");

            // we need to change the focused btn from focus to normal
            ButtonInfo info = null;
            // The current focus is found by name through FocusMgr. It works only for buttons whose
            // btnObj was bound in OnCreate.
            string sourceName = FocusMgr.Instance.CurrentFocus;

            info = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(sourceName);

            if (null == info)
            {
                CommLogger.Error("Error Button Info " + sourceName + "!!");
                return;
            }

            CustomButton curFocusBtn = (CustomButton)info.btnObj;
            if (null == curFocusBtn)
            {
                CommLogger.Error("Please Check OnCreate Object is binded!!");
                return;
            }

            CommLogger.Error($"==========>>>{sourceName}, {info.BtnName}, {sendBtn}");
            // cancel focus
            curFocusBtn.OnSetFocus(curFocusBtn, false);
            EventMgr.Instance.OnFocusEvent(sourceName, EventMgr.FocusState.Out);

            // set focus
            sendBtn.OnSetFocus(sendBtn, true);
            EventMgr.Instance.OnFocusEvent(sendBtn.Name, EventMgr.FocusState.On);

            FocusMgr.Instance.SetFocusBtn();
            KeyMap.Instance.SendKey(sendBtn.Name, false);
            EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_COLOR_BTN);
        }

        #endregion

        public List<CustomButton> ButtonList
        {
            get { return buttonList; }
        }

        #region instance
        private static DownloadPads instance;
        /// <summary>
        /// Lazy shared instance with no locking. Setting it to null makes the next get build a
        /// fresh instance with new collections and a new tap detector.
        /// </summary>
        public static DownloadPads Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DownloadPads();
                }
                return instance;
            }

            set
            {
                instance = value;
            }
        }
        #endregion

        /// <summary>
        /// Created in the constructor with OnDetected as its callback, and disposed in OnDestory.
        /// </summary>
        private Tap tap = null;

        /// <summary>
        /// Keyed by BtnName; its values are the same BlankInfo objects kept in blanksInfo.
        /// </summary>
        private Dictionary<string, BlankInfo> blankDictionary = null;

        private List<BlankInfo> blanksInfo = null;

        private List<CustomButton> buttonList = null;

        private List<Divider> dividerList = null;

        private Layout topLayout = null;

        private Layout bottomLayout = null;

        private TypeDef.UPKeySwitchMode upKeySwMode = TypeDef.UPKeySwitchMode.Default;

        private bool isLandScape = true;

        /// <summary>
        /// Allocates every collection up front, so CreatePadButton can add to them without null
        /// checks until OnDestory nulls them.
        /// </summary>
        public DownloadPads()
        {
            blankDictionary = new Dictionary<string, BlankInfo>();
            blanksInfo = new List<BlankInfo>();
            buttonList = new List<CustomButton>();
            dividerList = new List<Divider>();

            tap = new Tap(OnDetected);
        }
    }
}
