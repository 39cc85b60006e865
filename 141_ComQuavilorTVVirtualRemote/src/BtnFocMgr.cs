/*
 * Builds a row of remote-control buttons from the XmlParse node list and moves keyboard focus
 * across them in response to window key events. OnCreate creates the dividers, spacer layouts and
 * CustomButton views, putting the Done button in the top parent and the rest in the bottom parent.
 * It records each button's name and creation index in two dictionaries, and every later lookup
 * goes through getIndex. Left and Right step focus to neighbouring indices, while Up and Down
 * either swap between the row and Done or hand focus to a channel list, depending on
 * UPKeySwitchMode. Each move repaints icons, raises EventMgr focus events and attaches a tooltip
 * to flagged buttons. OnUpdate re-parents the same views into new layouts, and OnDestory disposes
 * them and unhooks every handler that the constructor and OnCreate attached.
 */
using System.Runtime.InteropServices;
using System.Collections;
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.Applications;
using Tizen.NUI.Binding;
using Tizen.TV.System;

namespace Com.Quavilor.TV.VirtualRemote
{
    /// <summary>
    /// Lazily created singleton. Button slots, dictionary keys and indices follow creation order,
    /// not NodeList position, because dividers, skipped toggles and failed creations take no index.
    /// For example, NodeList [A, line, B, Done] gives A=0, B=1, Done=2 and divider slot 0.
    /// </summary>
    class BtnFocMgr
    {
        /// <summary>
        /// Parent that receives the Done button. Its null check in updateNum2DoneFocus and
        /// upNum2chFocus stops any switch to the top area before OnCreate or OnUpdate has set it.
        /// </summary>
        private Layout topLayout = null;
        /// <summary>
        /// Parent for every non-Done button, spacer and divider. removeBlanks and removeDividers
        /// remove from this layout, and focus changes raise it to the top.
        /// </summary>
        private Layout bottomLayout = null;

        /// <summary>
        /// Taken from XmlParse.HighLight. It is the fallback when a requested or remembered name
        /// has no index, and the target when focus returns from Done or from the channel list.
        /// </summary>
        private string defaultFocusBtn = null;
        /// <summary>
        /// Name of the focused button. It stays null until setFocus runs, and while it is null
        /// getLeftButton and getRightButton return null, so Left and Right do nothing.
        /// </summary>
        private string curFocusBtn = null;
        /// <summary>
        /// Last neighbours computed by getLeftButton and getRightButton. Outside those moves they
        /// are only read by the log line at the end of moveFocus.
        /// </summary>
        private string leftNextFocusBtn = null;
        private string rightNextFocusBtn = null;

        /// <summary>
        /// Bottom means Up goes from the row to Done and Down comes back. Top swaps these, and it
        /// also selects the Image1/ImageFocus1 icons for action-type buttons.
        /// </summary>
        private Direction curDir = Direction.Bottom;

        /// <summary>
        /// Index-to-name map. getLeftButton and getRightButton step to index - 1 or index + 1
        /// through it, and removeCustBtn uses it to tell which slot holds Done.
        /// </summary>
        private Dictionary<int, string> xmlIndexNameDictionary = null;
        /// <summary>
        /// Name-to-index map behind getIndex. Entries are added with Add, so a duplicate element
        /// name in the XML throws while OnCreate runs.
        /// </summary>
        private Dictionary<string, int> xmlNameIndexDictionary = null;

        /// <summary>
        /// Sized to XmlParse.TotalBtnNum by the constructor and filled from slot 0 upward. Trailing
        /// slots stay null when fewer buttons are created.
        /// </summary>
        private CustomButton[] customBtn = null;
        private int CustonButtonCnt = 0;

        /// <summary>
        /// Names of elements whose Tips attribute is exactly "true". displayFocusTips checks the
        /// focused name against this list.
        /// </summary>
        private ArrayList tipsButton = null;

        /// <summary>
        /// Gives edge wrapping. A key-down at the first or last button leaves focus there, and
        /// moveFocus clears the flag. The following key-up sets it because focus is still at the
        /// edge, so the next fresh press wraps. Holding the key, which repeats key-downs with no
        /// key-up, stops at the edge.
        /// </summary>
        private bool loopFocusFlag = false;

        /// <summary>
        /// Set from ChannelListCreatedEvent. upNum2chFocus hands focus to the channel list only
        /// while this is true.
        /// </summary>
        private bool IsChannelListCreated = false;
        /// <summary>
        /// Channel count from ChListCntChgEvent, shared through a static. Above zero, Up goes to
        /// the list; at zero, Up goes to the channel Done area only when CheckApi.IsChannelInput is
        /// set.
        /// </summary>
        public static int currentChannelListCount = 0;
        public static bool IsBtnFocMgrCreate = false;

        /// <summary>
        /// Spacer pair per element name. OnUpdate reads it to re-add spacers on each side of their
        /// button, and Add throws if a name repeats.
        /// </summary>
        private Dictionary<string, BlankInfo> blankDictionary = null;
        /// <summary>
        /// Flat list of the same spacer pairs, walked by removeBlanks to detach and dispose them.
        /// </summary>
        private ArrayList blanksInfo = null;
        /// <summary>
        /// Sized to XmlParse.LineNumber and filled in NodeList order by createLineRect. OnUpdate
        /// and removeDividers walk it with their own counter in the same order.
        /// </summary>
        private LineInfo[] dividers = null;
        /// <summary>
        /// Only one tooltip exists at a time. TipsParentIndex holds the index of the last
        /// tip-flagged element met in OnCreate, and the removal paths detach the tooltip from that
        /// slot.
        /// </summary>
        private TipsInfo tipInfo = null;


        public enum Direction
        {
            Bottom,
            Top,
            None,
        }
        /// <summary>
        /// Up, Down, Left and Right drive focus and OnLayoutMoveEvent. Center is used only to place
        /// a tooltip's pivot and arrow.
        /// </summary>
        public enum Move
        {
            Up,
            Down,
            Left,
            Right,
            Center,
        }
        /// <summary>
        /// Default swaps between the row and Done. Switch2ChannelList hands Up to the channel list,
        /// and Switch2EmptyListDone hands Up to the channel Done area. In both non-default modes
        /// Down does nothing here.
        /// </summary>
        public enum UPKeySwitchMode
        {
            Default,
            Switch2ChannelList,
            Switch2EmptyListDone,
        }
        /// <summary>
        /// Written by OnCreate and UpKeySwichModeSet, and read on every Up or Down key-down.
        /// </summary>
        private UPKeySwitchMode upKeySwMode = UPKeySwitchMode.Default;

        /// <summary>
        /// Stored by OnCreate. Rotation updates go through the parameter of updateAllCustomBtns
        /// instead of this field.
        /// </summary>
        private bool isLandScape = true;

        private static BtnFocMgr instance = null;
        /// <summary>
        /// The getter builds the instance on first use. The setter only swaps the reference and
        /// forces a collection on null; it does not call OnDestory, so views and event handlers are
        /// released only if OnDestory ran first.
        /// </summary>
        public static BtnFocMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BtnFocMgr();
                }
                return instance;
            }

            set
            {
                instance = value;
                if (instance == null)
                {
                    GC.Collect();
                }
            }
        }

        /// <summary>
        /// Reads XmlParse.TotalBtnNum and LineNumber to size the arrays, so the XML must be parsed
        /// before Instance is first touched.
        /// </summary>
        private BtnFocMgr()
        {
            IsBtnFocMgrCreate = true;
            removeCustBtn();
            removeLists();

            if (customBtn == null)
            {
                customBtn = new CustomButton[XmlParse.Instance.TotalBtnNum];
            }
            if (dividers == null)
            {
                dividers = new LineInfo[XmlParse.Instance.LineNumber];
            }
            if (blanksInfo != null)
            {
                blanksInfo.Clear();
                blanksInfo = null;
                GC.Collect();
            }
            blanksInfo = new ArrayList();

            if (blankDictionary != null)
            {
                blankDictionary.Clear();
                blankDictionary = null;
                GC.Collect();
            }
            blankDictionary = new Dictionary<string, BlankInfo>();

            xmlNameIndexDictionary = new Dictionary<string, int>();
            xmlIndexNameDictionary = new Dictionary<int, string>();

            if (tipsButton != null)
            {
                tipsButton.Clear();
                tipsButton = null;
                GC.Collect();
            }
            GC.SuppressFinalize(this);

            tipsButton = new ArrayList();
            tipInfo = new TipsInfo();


            // Each instance subscribes once. ChFocusOutEvent and ChDoneFocusOutEvent both lead to
            // ch2NumFocus, which re-attaches the key handler that upNum2chFocus and
            // upNum2ChDoneFocus remove. OnDestory removes all five.
            EventMgr.Instance.ChFocusOutEvent += OnChFocusOutEvent;
            EventMgr.Instance.ChListCntChgEvent += OnChListCntChgEvent;
            EventMgr.Instance.LayoutRotateHandlerEvent += OnLayoutRotateEvent;
            EventMgr.Instance.ChDoneFocusOutEvent += OnChFocusOutEvent;
            EventMgr.Instance.ChannelListCreatedEvent += OnChListCreatedEvent;
        }

        private class TipsInfo
        {
            public string TipsName;
            public Tooltip Tips;
            public int TipsParentIndex;
        }
        private class LineInfo
        {
            public Divider divider;
        }

        /// <summary>
        /// Spacer layouts on each side of one button. Either side is null when its width is zero or
        /// the spacer was not created.
        /// </summary>
        private class BlankInfo
        {
            public Layout leftBlankLayout;
            public Layout rightBlankLayout;
        }
        private void OnChListCreatedEvent(bool isCreated)
        {
            IsChannelListCreated = isCreated;
        }
        private void OnChListCntChgEvent(int num)
        {
            currentChannelListCount = num;
        }
        /// <summary>
        /// Ignores the name it receives and always returns focus to the default button.
        /// </summary>
        private void OnChFocusOutEvent(string name)
        {
            ch2NumFocus();
        }

        /// <summary>
        /// Changes how the next Up and Down key-downs are routed by moveFocus.
        /// </summary>
        public void UpKeySwichModeSet(UPKeySwitchMode mode)
        {
            upKeySwMode = mode;
        }
        /// <summary>
        /// Expects to run once per instance. The name dictionaries use Add, and the key handler is
        /// attached with +=, so a second call without OnDestory throws on the first repeated name.
        /// Buttons go into BottomParent except Done, which goes into TopParent.
        /// </summary>
        public void OnCreate(Layout TopParent, Layout BottomParent, Direction dir, bool isLandscapeMode, bool isCreateToggle = true, UPKeySwitchMode mode = UPKeySwitchMode.Default)
        {
            CommLogger.Error(string.Format("------ << OnCreate: {0} {1} {2} >> ------", TopParent, BottomParent, dir));


            isLandScape = isLandscapeMode;
            upKeySwMode = mode;

            topLayout = TopParent;
            bottomLayout = BottomParent;
            curDir = dir;

            int index = 0;
            int dividerIndex = 0;

            // Keeps toggle focus when KeyPadMgr reports it, and setFocusBtn then picks it ahead of
            // any remembered button.
            if (KeyPadMgr.Instance.CurrentFocus == ResourceDef.BtnToggleColor)
            {
                curFocusBtn = ResourceDef.BtnToggleColor;
            }

            defaultFocusBtn = XmlParse.Instance.HighLight;

            // index counts only created buttons and dividerIndex counts only lines, so the two
            // arrays fill independently.
            foreach (XmlParse.CXmlElment elm in XmlParse.Instance.NodeList)
            {

                Layout newParent = BottomParent;
                if (elm.Type == ResourceDef.BtnTypeDone)
                {
                    newParent = TopParent;
                }

                if (elm.Type == ResourceDef.BtnTypeLine)
                {
                    dividers[dividerIndex] = createLineRect(newParent, elm.Width, elm.Height);
                    dividerIndex++;
                }
                else if (elm.Type == ResourceDef.BtnTypeImgAction || elm.Type == ResourceDef.BtnTypeDone || elm.Type == ResourceDef.BtnTypeImg || elm.Type == ResourceDef.BtnTypeImgChg || elm.Type == ResourceDef.BtnTypeImgTitle || elm.Type == ResourceDef.BtnTypeImgCHTitle)
                {
                    // A toggle skipped here gets no index, so getIndex returns -1 for it and focus
                    // moves never land on it.
                    if (elm.Type == ResourceDef.BtnTypeImgTitle && elm.Name == ResourceDef.BtnToggleColor && isCreateToggle == false)
                    {
                        CommLogger.Debug("Toggle Button should Created before!!");
                        continue;
                    }
                    // createPad returns null for an unsupported type or a Done button with no
                    // parent, and no index is used up in that case.
                    CustomButton btn = createPad(newParent, elm, dir);
                    if (btn != null)
                    {
                        customBtn[index] = btn;
                        xmlNameIndexDictionary.Add(elm.Name, index);
                        xmlIndexNameDictionary.Add(index, elm.Name);
                        // tipInfo.TipsParentIndex is overwritten each time, so with several
                        // tip-flagged elements it ends at the last one.
                        if (elm.Tips == "true")
                        {
                            tipInfo.TipsName = "ToolTip";
                            tipInfo.TipsParentIndex = index;
                            tipsButton.Add(elm.Name);
                        }
                        index++;
                    }
                }
                else
                {
                    CommLogger.Error("Please check your xml file, not support this type now ," + elm.Name + ":" + elm.Type + " !!");
                }
            }

            // Attached only after every button and index exists, because key handling reads the
            // dictionaries.
            Window.Instance.KeyEvent += OnKeyEventHandler;

            // Focus is set first because displayFocusTips reads curFocusBtn. Raising the bottom
            // layout keeps the row and its tooltip above sibling views.
            setFocusBtn();
            displayFocusTips();
            bottomLayout.RaiseToTop();

        }

        /// <summary>
        /// Priority order is the action button, then the colour toggle, then the button remembered
        /// by KeyMemory, then the default. The remembered button counts only when its pad equals
        /// KeyPadCheck.realPadType and is not LayoutNumPin.
        /// </summary>
        private void setFocusBtn()
        {
            CommLogger.Error("SetFocsuBtn");
            if (curFocusBtn == ResourceDef.BtnAction)
            {
                setFocus(ResourceDef.BtnAction);
            }
            else if (curFocusBtn == ResourceDef.BtnToggleColor)
            {
                setFocus(ResourceDef.BtnToggleColor);
            }
            else
            {

                CommLogger.Error("SetFocsuBtn");
                if (KeyMemory.GetMemory(out string pad, out string button))
                {
                    CommLogger.Error(pad + ", " + button);
                    if (button != null && pad != null && pad != ResourceDef.LayoutNumPin && KeyPadCheck.realPadType != null && pad == KeyPadCheck.realPadType)
                    {
                        setFocus(button);
                    }
                    else
                    {
                        CommLogger.Error("SetFocsuBtn");
                        setFocus(defaultFocusBtn);
                    }
                }
                else
                {
                    CommLogger.Error("SetFocsuBtn");
                    setFocus(defaultFocusBtn);
                }
            }

        }

        private void setLoopFocus()
        {
            // Compares by name with the XML first and last buttons. It is called only on key-up of
            // Left or Right.
            if (curFocusBtn == XmlParse.Instance.FirstBtn || curFocusBtn == XmlParse.Instance.LastBtn)
            {
                loopFocusFlag = true;
            }
        }
        private void resetLoopFocus()
        {
            if (loopFocusFlag)
            {
                loopFocusFlag = false;
            }
        }

        /// <summary>
        /// Turns focus on for one button without turning it off on the previous one, so it suits
        /// initial focus. If the name has no index, the default button is focused instead.
        /// </summary>
        private void setFocus(string button)
        {
            if (button == null)
            {
                CommLogger.Error("Null button !!");
            }
            else
            {
                int index = getIndex(button);
                if (index != -1)
                {
                    curFocusBtn = button;
                    //set image / focus display
                    updateFocusImg(button, true, curDir);
                    EventMgr.Instance.OnFocusEvent(button, EventMgr.FocusState.On);
                }
                else
                {
                    index = getIndex(defaultFocusBtn);
                    curFocusBtn = defaultFocusBtn;
                    //set image / focus display
                    updateFocusImg(defaultFocusBtn, true, curDir);
                    EventMgr.Instance.OnFocusEvent(defaultFocusBtn, EventMgr.FocusState.On);


                }
            }
        }

        /// <summary>
        /// Returns null on Done, which ignores Left. At the first button it returns the same name,
        /// so focus stays, unless loopFocusFlag is set, in which case it wraps to LastBtn.
        /// Otherwise it returns the name at index - 1, for example index 3 gives the name stored at
        /// 2. This relies on FirstBtn being the lowest index.
        /// </summary>
        private string getLeftButton()
        {
            if(curFocusBtn == null)
            {
                return null;
            }
            if (curFocusBtn == ResourceDef.BtnDone)
            {
                return null;
            }
            else
            {
                int index = getIndex(curFocusBtn);
                if (index != -1)
                {
                    if(loopFocusFlag && XmlParse.Instance.FirstBtn == curFocusBtn)
                    {
                        return XmlParse.Instance.LastBtn;
                    }
                    else if(!loopFocusFlag && XmlParse.Instance.FirstBtn == curFocusBtn)
                    {
                        return curFocusBtn;
                    }
                    else if(XmlParse.Instance.FirstBtn != curFocusBtn)
                    {
                        return xmlIndexNameDictionary[index - 1];
                    }
                }
            }
            CommLogger.Error("Return Null button name, Please check Button name.");
            return null;

        }


        /// <summary>
        /// Mirror of getLeftButton. Done gives null, LastBtn gives itself or FirstBtn when looping,
        /// and any other button gives the name at index + 1, for example index 2 gives 3.
        /// </summary>
        private string getRightButton()
        {
            if (curFocusBtn == null)
            {
                return null;
            }
            if (curFocusBtn == ResourceDef.BtnDone)
            {
                return null;
            }
            else
            {
                int index = getIndex(curFocusBtn);
                if (index != -1)
                {
                     if(loopFocusFlag && XmlParse.Instance.LastBtn == curFocusBtn)
                    {
                        return XmlParse.Instance.FirstBtn;
                    }
                    else if(!loopFocusFlag && XmlParse.Instance.LastBtn == curFocusBtn)
                    {
                        return curFocusBtn;
                    }
                    else if(XmlParse.Instance.LastBtn != curFocusBtn)
                    {
                        return xmlIndexNameDictionary[index + 1];
                    }

                }
            }
            CommLogger.Error("Return Null button name, Please check Button name.");
            return null;
        }

        /// <summary>
        /// Only acts when dir is Bottom. The tooltip hangs above the button: its origin is the
        /// parent's top centre, it is shifted up one unit, and its pivot sits on its bottom edge.
        /// The pivot and arrow side follow arrowMv. If the element text is null, no tooltip is made
        /// and tipInfo.Tips stays as it was.
        /// </summary>
        private void CreateBottomTip(string name, Direction dir, XmlParse.CXmlElment elm, Move arrowMv)
        {
            int index = getIndex(name);
            if (index == -1)
                return;
            string text = elm.Text;
            if (dir == Direction.Bottom)
            {
                if (text == null)
                {
                    CommLogger.Error("Tips Text is Null, Please check your xml file.");
                }
                else
                {
                    tipInfo.Tips = new Tooltip("C_TooltipSingleLine_01", text)
                    {
                        ParentOrigin = ParentOrigin.TopCenter,
                        UnitPositionY = -1,
                    };
                    if (arrowMv == Move.Left)
                    {
                        tipInfo.Tips.PivotPoint = PivotPoint.BottomLeft;
                        tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.BottomLeft;
                    }
                    else if (arrowMv == Move.Right)
                    {
                        tipInfo.Tips.PivotPoint = PivotPoint.BottomRight;
                        tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.BottomRight;
                    }
                    else if (arrowMv == Move.Center)
                    {
                        tipInfo.Tips.PivotPoint = PivotPoint.BottomCenter;
                        tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.BottomCenter;
                    }
                    else
                    {
                        CommLogger.Error(string.Format("Please check parameters,Now not support this Pos {0}.", arrowMv));
                    }
                }
            }
        }

        /// <summary>
        /// Only acts when dir is Top. The tooltip hangs below the button, with its origin at the
        /// parent's bottom centre and a shift of one unit down. The action button takes its text
        /// from Text1 and logs instead when Text1 is null; other buttons use Text.
        /// </summary>
        private void CreateTopTip(string name, Direction dir, XmlParse.CXmlElment elm, Move arrowMv)
        {
            int index = getIndex(name);
            if (index == -1)
                return;
            string text = elm.Text;
            if (dir == Direction.Top)
            {
                if ((name == ResourceDef.BtnAction) && (elm.Text1 == null))
                {
                    CommLogger.Error("Tips Text is Null, Please check your xml file.");
                }
                else
                {
                    if (name == ResourceDef.BtnAction)
                        text = elm.Text1;
                    tipInfo.Tips = new Tooltip("C_TooltipSingleLine_01", text)
                    {
                        ParentOrigin = ParentOrigin.BottomCenter,
                        UnitPositionY = 1,
                    };

                    if (arrowMv == Move.Left)
                    {
                        tipInfo.Tips.PivotPoint = PivotPoint.TopLeft;
                        tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.TopLeft;
                    }
                    else if (arrowMv == Move.Right)
                    {
                        tipInfo.Tips.PivotPoint = PivotPoint.TopRight;
                        tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.TopRight;
                    }
                    else if (arrowMv == Move.Center)
                    {
                        tipInfo.Tips.PivotPoint = PivotPoint.TopCenter;
                        tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.TopCenter;
                    }
                    else
                    {
                        CommLogger.Error(string.Format("Please check parameters,Now not support this Pos {0}.", arrowMv));
                    }
                }

            }
        }

        /// <summary>
        /// dir holds a single value, so at most one of the two builders creates a tooltip, and with
        /// Direction.None neither does.
        /// </summary>
        private void CreateToolTip(string name, Direction dir, XmlParse.CXmlElment elm, Move arrowMv)
        {
            CreateBottomTip(name, dir, elm, arrowMv);
            CreateTopTip(name, dir, elm, arrowMv);

            CommLogger.Error(string.Format("CreateTopTip: {0} {1} {2}", name, dir, arrowMv));

            if (tipInfo.Tips == null)
            {
                return;
            }

            // The position then refers to the pivot. Left and right arrows move the tooltip 4
            // units toward their side, -4 for Left and +4 for Right, while Center keeps an X of 0.
            tipInfo.Tips.PositionUsesPivotPoint = true;
            if (arrowMv == Move.Left)
            {
                tipInfo.Tips.UnitPositionX = -4;
            }
            else if (arrowMv == Move.Right)
            {
                tipInfo.Tips.UnitPositionX = 4;
            }
        }

        /// <summary>
        /// Disposes any existing tooltip first, detaching it from the focused button, and then
        /// builds a new one. The element's Align chooses the arrow: AlignCenter gives Center,
        /// AlignLeft gives Left, and any other value gives Right.
        /// </summary>
        private void CreateTips(string name, Direction dir)
        {
            int index = getIndex(name);
            if (index == -1)
                return;
            XmlParse.CXmlElment elm = XmlParse.Instance.ElmentDictionary[name];
            CustomButton btn = customBtn[index];
            bool hasOldTips = tipInfo.Tips != null;
            if (hasOldTips)
            {
                btn.Remove(tipInfo.Tips);
                tipInfo.Tips.Dispose();
                tipInfo.Tips = null;
            }
            bool isCenterAlign = ResourceDef.AlignCenter == elm.Align;
            if (isCenterAlign)
            {
                CreateToolTip(name, dir, elm, Move.Center);
            }
            else
            {
                bool isLeftAlign = ResourceDef.AlignLeft == elm.Align;
                if (isLeftAlign)
                {
                    CreateToolTip(name, dir, elm, Move.Left);
                }
                else
                {
                    CreateToolTip(name, dir, elm, Move.Right);
                }
            }
            // Tests the handle itself, so the button receives a tooltip only when one of the
            // builders actually created it.
            if (tipInfo.Tips)
            {
                btn.Add(tipInfo.Tips);
            }

        }

        /// <summary>
        /// Detaches the tooltip from the slot named by TipsParentIndex and disposes it. It is used
        /// before rebuilding the action button's tip after Return.
        /// </summary>
        private void removeFocusTips()
        {
            if (tipInfo.Tips != null)
            {
                CommLogger.Error(string.Format("CurDir is: {0}.", curDir));
                customBtn[tipInfo.TipsParentIndex].Remove(tipInfo.Tips);
                tipInfo.Tips.Dispose();
                tipInfo.Tips = null;
            }
        }

        /// <summary>
        /// A focused name in tipsButton gets a freshly built tooltip. Any other name removes the
        /// current tooltip, so at most one is shown.
        /// </summary>
        private void displayFocusTips()
        {
            CommLogger.Error("displayFocusTips " + curFocusBtn);
            if (tipsButton.Contains(curFocusBtn))
            {


                int index = getIndex(curFocusBtn);
                if (index != -1)
                {

                    CommLogger.Error(string.Format("Create Tips : {0} {1}.", curFocusBtn, curDir));
                    CreateTips(curFocusBtn, curDir);
                }

            }
            else
            {
                if (tipInfo.Tips != null)
                {
                    customBtn[tipInfo.TipsParentIndex].Remove(tipInfo.Tips);
                    tipInfo.Tips.Dispose();
                    tipInfo.Tips = null;
                }
            }



        }

        /// <summary>
        /// The old button is repainted and sent FocusState.Out while curFocusBtn still names it.
        /// curFocusBtn is updated only afterwards, because displayFocusTips reads it. At an edge
        /// without looping, the old and new names are the same, so that button is switched off and
        /// on again.
        /// </summary>
        private void updateLeftFocus()
        {
            leftNextFocusBtn = getLeftButton();
            if (leftNextFocusBtn == null)
                return;

            updateFocusImg(curFocusBtn, false, curDir);
            EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
            updateFocusImg(leftNextFocusBtn, true, curDir);
            EventMgr.Instance.OnFocusEvent(leftNextFocusBtn, EventMgr.FocusState.On);
            curFocusBtn = leftNextFocusBtn;

            displayFocusTips();
            bottomLayout.RaiseToTop();

        }

        /// <summary>
        /// Same sequence as updateLeftFocus, using the right-hand neighbour.
        /// </summary>
        private void updateRightFocus()
        {
            rightNextFocusBtn = getRightButton();
            if (rightNextFocusBtn == null)
                return;

            updateFocusImg(curFocusBtn, false, curDir);
            EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
            updateFocusImg(rightNextFocusBtn, true, curDir);
            EventMgr.Instance.OnFocusEvent(rightNextFocusBtn, EventMgr.FocusState.On);
            curFocusBtn = rightNextFocusBtn;

            displayFocusTips();
            bottomLayout.RaiseToTop();
        }

        /// <summary>
        /// Moves focus from the row to Done and fires OnLayoutMoveEvent(Up). It does nothing if
        /// topLayout is unset, focus is already on Done, or no Done button was created.
        /// </summary>
        private void updateNum2DoneFocus()
        {
            if (topLayout != null && curFocusBtn != ResourceDef.BtnDone)
            {
                if (getIndex(ResourceDef.BtnDone) == -1)
                {
                    return;
                }
                updateFocusImg(curFocusBtn, false, curDir);
                EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
                updateFocusImg(ResourceDef.BtnDone, true, curDir);
                EventMgr.Instance.OnFocusEvent(ResourceDef.BtnDone, EventMgr.FocusState.On);
                EventMgr.Instance.OnLayoutMoveEvent(Move.Up);
                curFocusBtn = ResourceDef.BtnDone;

                displayFocusTips();
                bottomLayout.RaiseToTop();
            }

        }


        /// <summary>
        /// Hands focus away only in Switch2ChannelList mode with a created list. The key handler is
        /// removed, so this class ignores keys until ChFocusOutEvent or ChDoneFocusOutEvent
        /// re-attaches it through ch2NumFocus. With count 0 and no channel input, nothing happens.
        /// </summary>
        private void upNum2chFocus()
        {
            if (topLayout != null)
            {
                if (upKeySwMode == UPKeySwitchMode.Switch2ChannelList && IsChannelListCreated == true)
                {
                    if (currentChannelListCount > 0)
                    {
                        updateFocusImg(curFocusBtn, false, curDir);
                        EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
                        Window.Instance.KeyEvent -= OnKeyEventHandler;
                        EventMgr.Instance.OnChFocusGetEvent(curFocusBtn);
                    }
                    else if (currentChannelListCount == 0 && CheckApi.IsChannelInput == true)
                    {
                        updateFocusImg(curFocusBtn, false, curDir);
                        EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
                        Window.Instance.KeyEvent -= OnKeyEventHandler;
                        EventMgr.Instance.OnChDoneFocusInEvent(curFocusBtn);
                    }
                }
            }
        }

        /// <summary>
        /// Same hand-off as upNum2chFocus, but straight to the channel Done area, with no check of
        /// the list state.
        /// </summary>
        private void upNum2ChDoneFocus()
        {
            if (upKeySwMode == UPKeySwitchMode.Switch2EmptyListDone)
            {
                updateFocusImg(curFocusBtn, false, curDir);
                EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
                Window.Instance.KeyEvent -= OnKeyEventHandler;
                EventMgr.Instance.OnChDoneFocusInEvent(curFocusBtn);
            }
        }


        /// <summary>
        /// Restores key handling and gives focus to the default button, whichever button held it
        /// before the hand-off.
        /// </summary>
        private void ch2NumFocus()
        {
            Window.Instance.KeyEvent += OnKeyEventHandler;
            updateFocusImg(defaultFocusBtn, true, curDir);
            EventMgr.Instance.OnFocusEvent(defaultFocusBtn, EventMgr.FocusState.On);
            curFocusBtn = defaultFocusBtn;
        }

        private void num2ToggleFocus()
        {
            EventMgr.Instance.OnChToggleEvent();
        }

        /// <summary>
        /// Only runs when Done holds focus. It returns focus to the default button, not the one
        /// left earlier, and fires OnLayoutMoveEvent(Down).
        /// </summary>
        private void updateDone2NumFocus()
        {
            if (curFocusBtn == ResourceDef.BtnDone)
            {
                if (getIndex(ResourceDef.BtnDone) == -1)
                {
                    return;
                }
                updateFocusImg(curFocusBtn, false, curDir);
                EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
                updateFocusImg(defaultFocusBtn, true, curDir);
                EventMgr.Instance.OnFocusEvent(defaultFocusBtn, EventMgr.FocusState.On);
                EventMgr.Instance.OnLayoutMoveEvent(Move.Down);
                curFocusBtn = defaultFocusBtn;

                displayFocusTips();
                bottomLayout.RaiseToTop();
            }
        }


        /// <summary>
        /// Left and Right always move within the row. In Default mode Up and Down swap roles with
        /// curDir: with Bottom, Up goes to Done and Down comes back, and with Top it is the
        /// reverse. In the channel modes only Up with Bottom acts, and Down makes no move and sends
        /// no toggle update.
        /// </summary>
        private void moveFocus(Move mv)
        {
            if (Move.Left == mv)
            {
                updateLeftFocus();
                EventMgr.Instance.OnToggleUpdateEventHandler();
            }
            else if (Move.Right == mv)
            {
                updateRightFocus();
                EventMgr.Instance.OnToggleUpdateEventHandler();
            }
            else if (mv == Move.Up)
            {
                if (upKeySwMode == UPKeySwitchMode.Default)
                {
                    if (curDir == Direction.Bottom)
                    {
                        updateNum2DoneFocus();
                    }
                    else
                    {
                        updateDone2NumFocus();
                    }
                    EventMgr.Instance.OnToggleUpdateEventHandler();
                }
                else if (upKeySwMode == UPKeySwitchMode.Switch2ChannelList)
                {
                    if (curDir == Direction.Bottom)
                    {
                        upNum2chFocus();
                        EventMgr.Instance.OnToggleUpdateEventHandler();
                    }
                }
                else if (upKeySwMode == UPKeySwitchMode.Switch2EmptyListDone)
                {
                    if (curDir == Direction.Bottom)
                    {
                        upNum2ChDoneFocus();
                        EventMgr.Instance.OnToggleUpdateEventHandler();
                    }
                }
                else
                {
                    CommLogger.Error("Not Support!!");
                }
            }
            else
            {

                if (upKeySwMode == UPKeySwitchMode.Default)
                {
                    if (curDir == Direction.Bottom)
                    {
                        updateDone2NumFocus();
                    }
                    else
                    {
                        updateNum2DoneFocus();
                    }
                    EventMgr.Instance.OnToggleUpdateEventHandler();
                }

            }

            CommLogger.Error(string.Format("Create: {0} Dir:{1} Default: {2} Cur: {3} Left: {4} Right: {5}", mv, curDir, defaultFocusBtn, curFocusBtn, leftNextFocusBtn, rightNextFocusBtn));

            // Runs after every move, so wrapping needs a fresh key-up at the edge before the next
            // press.
            resetLoopFocus();

        }

        /// <summary>
        /// Looks the name up in XmlParse.ElmentDictionary before checking the index, so the name
        /// must exist there. The button's focus state is set first, then the icon pair is chosen,
        /// using the Image1 pair only for action-type buttons in Top direction.
        /// </summary>
        private void updateFocusImg(string name, bool isFocusOn, Direction dir)
        {
            XmlParse.CXmlElment elment = XmlParse.Instance.ElmentDictionary[name];
            int index = getIndex(name);
            if (index == -1)
                return;
            customBtn[index].OnSetFocus(customBtn[index], isFocusOn);

            // Change image for each focus state
            if (elment.Type == ResourceDef.BtnTypeImgAction)
            {
                if (dir == Direction.Bottom)
                {
                    updateIconButton(name, isFocusOn, (XmlParse.Instance.LocalImgPath + elment.Image), (XmlParse.Instance.LocalImgPath + elment.ImageFocus));
                }
                else
                {
                    updateIconButton(name, isFocusOn, (XmlParse.Instance.LocalImgPath + elment.Image1), (XmlParse.Instance.LocalImgPath + elment.ImageFocus1));
                }
            }
            else
            {
                updateIconButton(name, isFocusOn, (XmlParse.Instance.LocalImgPath + elment.Image), (XmlParse.Instance.LocalImgPath + elment.ImageFocus));
            }

        }
        /// <summary>
        /// Only the ImgChg, ImgAction and ImgCHTitle types swap icons: iconPath when unfocused and
        /// iconPath1 when focused. Every type is laid out again afterwards.
        /// </summary>
        private void updateIconButton(string name, bool isFocusOn, string iconPath, string iconPath1)
        {
            int index = getIndex(name);
            if (index == -1)
                return;


            XmlParse.CXmlElment elment = XmlParse.Instance.ElmentDictionary[name];
            string type = elment.Type;

            if (type == ResourceDef.BtnTypeImgChg || type == ResourceDef.BtnTypeImgAction || type == ResourceDef.BtnTypeImgCHTitle)
            {
                if (!isFocusOn)
                {
                    customBtn[index].IconURL = iconPath;
                }
                else
                {
                    customBtn[index].IconURL = iconPath1;
                }
            }
            customBtn[index].UpdateLayout();
        }

        /// <summary>
        /// The flag carried by the event, not the stored field, decides which sizes are applied.
        /// </summary>
        private void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
            updateAllCustomBtns(isLandScape);
        }

        /// <summary>
        /// The parameter hides the isLandScape field, which this method leaves unchanged. Elements
        /// with no entry in xmlNameIndexDictionary (e.g. the skipped toggle) are left out.
        /// </summary>
        private void updateAllCustomBtns(bool isLandScape)
        {
            int totalsize = customBtn.Length;
            foreach (XmlParse.CXmlElment elment in XmlParse.Instance.NodeList)
            {
                // skip divider and done button
                if (elment != null && (elment.Name == ResourceDef.BtnDone || elment.Name == ResourceDef.BtnLine))
                {
                    continue;
                }
                if (elment != null && elment.Name != null)
                {
                    if (!xmlNameIndexDictionary.TryGetValue(elment.Name, out int index))
                    {
                        continue;
                    }
                    // Portrait uses the element's PotriateWidth and PotriateHeight, and landscape
                    // uses Width and Height.
                    if (!isLandScape)
                    {
                        customBtn[index].UnitSizeWidth = elment.PotriateWidth;
                        customBtn[index].UnitSizeHeight = elment.PotriateHeight;
                    }
                    else
                    {
                        customBtn[index].UnitSizeWidth = elment.Width;
                        customBtn[index].UnitSizeHeight = elment.Height;
                    }

                    customBtn[index].UpdateLayout();
                }
            }
        }


        /// <summary>
        /// Returns the creation index, or -1 with a log line when the name is unknown. Dictionary
        /// lookups throw on a null key, which is why the callers rule out null names before
        /// calling.
        /// </summary>
        private int getIndex(string name)
        {

            if (xmlNameIndexDictionary.ContainsKey(name) == false)
            {
                CommLogger.Error("Current Focus On: " + name + ", But not Exist!");
                return -1;
            }
            else
            {
                return xmlNameIndexDictionary[name];
            }

        }

        /// <summary>
        /// Adds the left spacer, the button and then the right spacer to the parent in that order,
        /// so the layout shows them side by side in that sequence. It returns null for an
        /// unsupported type or a Done element without a parent.
        /// </summary>
        private CustomButton createPad(Layout parent, XmlParse.CXmlElment elm, Direction dir)

        {

            CommLogger.Error(string.Format("{0} {1} {2} {3} {4}", elm.Name, dir, XmlParse.Instance.LineNumber, elm.LeftWidth, elm.RightWidth));

            CustomButton curBtn = null;

            BlankInfo blankInfo = new BlankInfo();
            // Parses the XML Scale strings with en-US rules, so a value written as "1.5" reads the
            // same whatever the device culture is.
            System.Globalization.CultureInfo enUS = new System.Globalization.CultureInfo("en-US");

            CommLogger.Error(string.Format("Left Width: {0} {1} {2}", elm.LeftWidth, KeyPadCheck.IsLandScapeMode, KeyPadCheck.viewType));
            // Spacers are left out in portrait option view. The same condition guards the right
            // spacer and the recording below, so the recorded blanks always match the created
            // ones. No left spacer is made without a parent.
            if (elm.LeftWidth > 0 && parent != null && (KeyPadCheck.IsLandScapeMode || KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_OPTION))
            {
                blankInfo.leftBlankLayout = CreateBlankRect(parent, elm.LeftWidth, elm.Height);
            }

            if (elm.Type == ResourceDef.BtnTypeImgAction)
            {
                if (dir == Direction.Bottom)
                {
                    // Action buttons use a fixed 7 by 7 icon size instead of the element's
                    // ImageWidth and ImageHeight.
                    curBtn = createIconButton(parent, elm.PlaneType, elm.PlanePreset,
                        elm.IconPreset, elm.Name, elm.Width, elm.Height,
                        XmlParse.Instance.LocalImgPath + elm.Image, elm.FocusScale, Convert.ToSingle(elm.Scale, enUS), 7, 7);
                }
                else
                {
                    curBtn = createIconButton(parent, elm.PlaneType, elm.PlanePreset,
                        elm.IconPreset, elm.Name, elm.Width, elm.Height,
                        XmlParse.Instance.LocalImgPath + elm.Image1, elm.FocusScale, Convert.ToSingle(elm.Scale, enUS), 7, 7);
                }
            }
            else if (elm.Type == ResourceDef.BtnTypeDone)
            {
                if (parent == null)
                {
                    CommLogger.Error("Error Occurs! Try to Create Done Btn, But Layout may not exist. Please check Layout or Xml file!");
                    return null;
                }

                curBtn = createDoneButton(parent, elm.Title, elm.Width, elm.Height, elm.TextWidth, elm.TextHeight, elm.TextSize, elm.FocusScale);
            }
            else if (elm.Type == ResourceDef.BtnTypeImg || elm.Type == ResourceDef.BtnTypeImgChg || elm.Type == ResourceDef.BtnTypeImgTitle || elm.Type == ResourceDef.BtnTypeImgCHTitle)
            {
                // The plain and changeable image types become icon-only buttons, and the title
                // types become icon-and-text buttons that carry elm.Title.
                if (elm.Type == ResourceDef.BtnTypeImg || elm.Type == ResourceDef.BtnTypeImgChg)
                {
                    curBtn = createIconButton(parent, elm.PlaneType, elm.PlanePreset, elm.IconPreset, elm.Name, elm.Width, elm.Height,
                        XmlParse.Instance.LocalImgPath + elm.Image, elm.FocusScale, Convert.ToSingle(elm.Scale, enUS), elm.ImageWidth, elm.ImageHeight);
                }
                else
                {
                    curBtn = createIconTextButton(parent, elm.PlaneType, elm.PlanePreset, elm.IconPreset, elm.Name, elm.Width, elm.Height,
                        elm.Title, XmlParse.Instance.LocalImgPath + elm.Image, elm.TextWidth, elm.TextHeight, elm.TextSize, elm.FocusScale, Convert.ToSingle(elm.Scale, enUS), elm.ImageWidth, elm.ImageHeight);
                }
            }
            else
            {
                CommLogger.Error("Please check your xml file, not support this type now ," + elm.Name + ":" + elm.Type + " !!");
                return null;
            }


            CommLogger.Error(string.Format("Right Width: {0}", elm.RightWidth));
            // Uses the same view condition as the left spacer, so in portrait option view neither
            // spacer exists.
            if (elm.RightWidth > 0 && (KeyPadCheck.IsLandScapeMode || KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_OPTION))
            {
                blankInfo.rightBlankLayout = CreateBlankRect(parent, elm.RightWidth, elm.Height);
            }

            if ((elm.LeftWidth > 0 || elm.RightWidth > 0) && (KeyPadCheck.IsLandScapeMode || KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_OPTION))
            {
                blanksInfo.Add(blankInfo);
                blankDictionary.Add(elm.Name, blankInfo);
            }
            return curBtn;
        }

        /// <summary>
        /// The plate is scaled only along X by scale. Icon and text sizes come from the XML, with 9
        /// by 9 as the icon default.
        /// </summary>
        private CustomButton createIconTextButton(Layout parent, string type, string planePreset, string iconPreset, string name, int width, int height, string title, string iconPath,
            int text_width, int text_height, int text_size, float focusScale, float scale = 1.0f, int imageWidth = 9, int imageHeight = 9)

        {

            CustomButton btn = new CustomButton(type, CustomButton.Align.Vertical, imageWidth, imageHeight, text_width, text_height, text_size, focusScale)
            {
                Name = name,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(scale, 1, 1),
                Style = CustomButton.Styles.ICONTEXT,
                Text = title,
                IconURL = iconPath,
                IconPreset = iconPreset,
                PlatePreset = planePreset,
            };

            parent.Add(btn);
            return btn;

        }
        /// <summary>
        /// Icon-only buttons pass zero text width, height and size.
        /// </summary>
        private CustomButton createIconButton(Layout parent, string type, string planePreset, string iconPreset, string name, int width, int height,
            string iconPath, float focusScale = 1.3f, float scale = 1, int imageWidth = 7, int imageHeight = 7)
        {
            CommLogger.Error(string.Format("{0}-------------------> {1},{2}, {3}", KeyPadCheck.viewType, type, planePreset, iconPreset));
            CustomButton btn = new CustomButton(type, CustomButton.Align.Vertical, imageWidth, imageHeight, 0, 0, 0, focusScale)
            {
                Name = name,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(scale, 1, 1),
                Style = CustomButton.Styles.ICON,
                IconURL = iconPath,
                IconPreset = iconPreset,
                PlatePreset = planePreset,
            };

            parent.Add(btn);
            return btn;
        }

        /// <summary>
        /// The Done button is always named ResourceDef.BtnDone whatever the XML name, and is drawn
        /// as a horizontal text-only rounded plate.
        /// </summary>
        private CustomButton createDoneButton(Layout parent, string title, int width, int height, int text_width, int text_height, int text_size, float focusScale)
        {
            CommLogger.Error(string.Format("====>>>> {0}, {1}, {2}, {3}, {4}", width, height, text_width, text_height, text_size));
            CustomButton btn = new CustomButton("RoundRect", CustomButton.Align.Horizontal, 0, 0, text_width, text_height, text_size, focusScale, true)
            {
                Name = ResourceDef.BtnDone,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(1, 1, 1),
                Style = CustomButton.Styles.TEXT,
            };
            // Two colour-tagged copies of the title are kept for the focused and normal states,
            // and the normal copy is shown first.
            btn.FocusText = "<color value='0xFF000000'>" + title + "</color>";
            btn.NormalText = "<color value='0xFFFFFFFF'>" + title + "</color>";
            btn.Text = btn.NormalText;

            parent.Add(btn);
            return btn;


        }

        /// <summary>
        /// In portrait option view the divider width is halved with integer division, so 4 becomes
        /// 2 and 3 becomes 1.
        /// </summary>
        private LineInfo createLineRect(Layout parent, int width, int height)
        {
            if (!KeyPadCheck.IsLandScapeMode && KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                width = width / 2;
            }

            LineInfo line = new LineInfo();

            line.divider = new Divider("DividerV");
            line.divider.UnitSize = new UnitSize(width, height);
            parent.Add(line.divider);
            return line;
        }
        /// <summary>
        /// An empty Layout of the given size, used only as a spacer.
        /// </summary>
        private Layout CreateBlankRect(Layout parent, int width, int height)
        {
            Layout blank = new Layout
            {
                UnitSize = new UnitSize(width, height),
            };

            parent.Add(blank);
            return blank;
        }

        /// <summary>
        /// A typed Layout is built when a type is given, and a plain one for LAYOUT_TYPE_UNKNOWN.
        /// Align is applied unless it is NONE, and the item gap is always zero.
        /// </summary>
        private Layout createSubLayout(Layout parent, string name, int width, int height,
            LayoutTypes value = LayoutTypes.LAYOUT_TYPE_UNKNOWN, Aligns align = Aligns.CENTER)
        {
            Layout layout = null;
            if (!(value == LayoutTypes.LAYOUT_TYPE_UNKNOWN))
            {
                layout = new Layout(value)
                {
                    Name = name,
                    UnitSize = new UnitSize(width, height),
                };
            }
            else
            {
                layout = new Layout
                {
                    Name = name,
                    UnitSize = new UnitSize(width, height),
                };
            }
            if (align != Aligns.NONE)
            {
                layout.LayoutParam.Align = align;
            }
            layout.LayoutParam.ItemGap = 0;

            parent.Add(layout);
            return layout;

        }

        /// <summary>
        /// Flips between Bottom and Top. A value of None becomes Top's opposite case, Bottom.
        /// </summary>
        private void changeDirection()
        {
            if (curDir == Direction.Bottom)
                curDir = Direction.Top;
            else
                curDir = Direction.Bottom;
        }


        ~BtnFocMgr()
        {

        }

        /// <summary>
        /// The order matters. removeTips reads customBtn, and removeCustBtn reads
        /// xmlIndexNameDictionary before removeLists clears it. Afterwards the arrays, lists and
        /// tipInfo are null, so a new instance is needed before OnCreate can run again.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("------- << OnDestory >> --------");
            removeTips();
            removeCustBtn();
            removeDividers();
            removeBlanks();
            removeLists();
            CustonButtonCnt = 0;
            loopFocusFlag = false;
            CommLogger.Error("Window.Instance.KeyEvent----");
            Window.Instance.KeyEvent -= OnKeyEventHandler;
            EventMgr.Instance.ChFocusOutEvent -= OnChFocusOutEvent;
            EventMgr.Instance.ChListCntChgEvent -= OnChListCntChgEvent;
            EventMgr.Instance.LayoutRotateHandlerEvent -= OnLayoutRotateEvent;
            EventMgr.Instance.ChDoneFocusOutEvent -= OnChFocusOutEvent;
            EventMgr.Instance.ChannelListCreatedEvent -= OnChListCreatedEvent;
            GC.Collect();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Moves the already-created views into new parents without recreating them. Each element's
        /// spacers and button are re-added in left, button, right order, and Done goes to
        /// TopParent.
        /// </summary>
        public void OnUpdate(Layout TopParent, Layout BottomParent, Direction dir)
        {
            CommLogger.Error("------- << OnUpdate >> --------");
            curDir = dir;
            topLayout = TopParent;
            bottomLayout = BottomParent;
            defaultFocusBtn = XmlParse.Instance.HighLight;

            if (customBtn != null && dividers != null)
            {
                int dividerIndex = 0;
                foreach (XmlParse.CXmlElment elm in XmlParse.Instance.NodeList)
                {
                    CommLogger.Error(string.Format("OnUpdate: {0} {1}", elm.Name, dir));
                    Layout newParent = BottomParent;
                    if (elm.Type == ResourceDef.BtnTypeLine)
                    {
                        // Dividers are matched to line elements by order, so dividerIndex advances
                        // even when a slot's divider is null.
                        if (dividers[dividerIndex].divider != null)
                        {
                            newParent.Add(dividers[dividerIndex].divider);
                        }
                        dividerIndex++;
                    }
                    else
                    {
                        if (elm.Type == ResourceDef.BtnTypeDone)
                        {
                            newParent = TopParent;
                        }
                        else if (elm.Type == ResourceDef.BtnTypeImgAction)
                        {
                            // Shows the action button with its focused icon set for the new
                            // direction, whichever button currently has focus.
                            updateFocusImg(ResourceDef.BtnAction, true, dir);
                        }

                        int index = getIndex(elm.Name);
                        // Elements that were never created, such as a skipped toggle, have no
                        // index and are left out.
                        if (index == -1)
                        {
                            continue;
                        }

                        BlankInfo blankInfo = null;
                        if (blankDictionary.ContainsKey(elm.Name))
                        {
                            blankInfo = blankDictionary[elm.Name];
                        }
                        if (blankInfo != null && blankInfo.leftBlankLayout != null)
                        {
                            newParent.Add(blankInfo.leftBlankLayout);
                        }
                        newParent.Add(customBtn[index]);
                        if (blankInfo != null && blankInfo.rightBlankLayout != null)
                        {
                            newParent.Add(blankInfo.rightBlankLayout);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Also drops tipInfo itself. After this the tooltip paths would fail, so the call belongs
        /// only to teardown.
        /// </summary>
        private void removeTips()
        {
            if (tipInfo.Tips != null)
            {
                customBtn[tipInfo.TipsParentIndex].Remove(tipInfo.Tips);
                tipInfo.Tips.Dispose();
                tipInfo.Tips = null;
            }
            tipInfo = null;
            GC.Collect();
        }

        /// <summary>
        /// Walks all TotalBtnNum slots and skips empty ones. Each filled slot has a name entry,
        /// because OnCreate writes both together. Once Done is met, removal switches to topLayout.
        /// </summary>
        private void removeCustBtn()
        {
            if (customBtn != null)
            {
                Layout tmp_refParent = bottomLayout;
                for (int i = 0; i < XmlParse.Instance.TotalBtnNum; i++)
                {
                    if (customBtn[i] == null)
                        continue;

                    if (xmlIndexNameDictionary[i] == ResourceDef.BtnDone)
                    {
                        tmp_refParent = topLayout;
                    }
                    tmp_refParent.Remove(customBtn[i]);
                    customBtn[i].Dispose();
                    customBtn[i] = null;
                    GC.Collect();
                }
                customBtn = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// The name map is cleared first, and then the list is walked to detach each spacer from
        /// bottomLayout and dispose it.
        /// </summary>
        private void removeBlanks()
        {
            if (blankDictionary != null)
            {
                blankDictionary.Clear();
                blankDictionary = null;
                GC.Collect();
            }
            if (blanksInfo != null)
            {
                foreach (BlankInfo info in blanksInfo)
                {
                    if (info.leftBlankLayout != null)
                    {
                        bottomLayout.Remove(info.leftBlankLayout);
                        info.leftBlankLayout.Dispose();
                        info.leftBlankLayout = null;
                    }
                    if (info.rightBlankLayout != null)
                    {
                        bottomLayout.Remove(info.rightBlankLayout);
                        info.rightBlankLayout.Dispose();
                        info.rightBlankLayout = null;
                    }
                }
                blanksInfo.Clear();
                blanksInfo = null;
                GC.Collect();
            }


        }

        /// <summary>
        /// Detaches and disposes each divider from bottomLayout, then drops the array.
        /// </summary>
        private void removeDividers()
        {
            if (dividers != null)
            {
                for (int i = 0; i < XmlParse.Instance.LineNumber; i++)
                {
                    if (dividers[i].divider != null)
                    {
                        bottomLayout.Remove(dividers[i].divider);
                        dividers[i].divider.Dispose();
                        dividers[i].divider = null;
                    }
                }
                dividers = null;
                GC.Collect();
            }

        }

        /// <summary>
        /// Clears both name maps and the tip list. removeCustBtn must run before this, since it
        /// reads the index map.
        /// </summary>
        private void removeLists()
        {
            if (xmlNameIndexDictionary != null)
            {
                xmlNameIndexDictionary.Clear();
                xmlNameIndexDictionary = null;
                GC.Collect();
            }
            if (xmlIndexNameDictionary != null)
            {
                xmlIndexNameDictionary.Clear();
                xmlIndexNameDictionary = null;
                GC.Collect();
            }
            if (tipsButton != null)
            {
                tipsButton.Clear();
                tipsButton = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Key-up of Left or Right only feeds loopFocusFlag. Every other action happens on
        /// key-down.
        /// </summary>
        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            if (e.Key.State == Key.StateType.Up)
            {
                CommLogger.Error(string.Format("Key: {0} Up.", e.Key.KeyPressedName));
                switch (e.Key.KeyPressedName)
                {
                    case "Left":
                        setLoopFocus();
                        break;
                    case "Right":
                        setLoopFocus();
                        break;

                }
            }
            else
            {
                CommLogger.Error(string.Format("Key: {0} Down.", e.Key.KeyPressedName));
                switch (e.Key.KeyPressedName)
                {
                    case "Left":
                        moveFocus(Move.Left);
                        break;
                    case "Right":
                        moveFocus(Move.Right);
                        break;
                    case "Up":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        moveFocus(Move.Up);
                        EventMgr.Instance.OnKeyPressedEvent("Up");
                        break;
                    // Down on Done makes no sound and sends no key event, but still calls
                    // moveFocus, so focus can go back to the row.
                    case "Down":
                        if (curFocusBtn != ResourceDef.BtnDone)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                            EventMgr.Instance.OnKeyPressedEvent("Down");
                        }
                        moveFocus(Move.Down);
                        break;
                    // Reports the focused name to listeners. For the action button the tooltip is
                    // then torn down and rebuilt from the current element data.
                    case "Return":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnKeyPressedEvent(curFocusBtn);
                        if (curFocusBtn == ResourceDef.BtnAction)
                        {
                            removeFocusTips();
                            displayFocusTips();
                            bottomLayout.RaiseToTop();
                        }
                        EventMgr.Instance.OnToggleUpdateEventHandler();
                        break;
                    // Every key in this group plays its sound, fires the exit event and writes the
                    // pad-show setting with the same value.
                    case "XF86Exit":
                    case "XF86Back":
                    case "XF86Netflix":
                    case "XF86Amazon":
                    case "XF86WWW":
                    case "XF86Home":
                    case "XF86ChannelGuide":
                    case "XF86RaiseChannel":
                    case "XF86LowerChannel":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnPlayExitEvent();
                        CheckApi.SetPadShowVconf(2);
                        break;
                    // Acts only on Tizen Lite. With default colour mode support it plays a sound
                    // and, when the filter input box exists, sends the toggle-colour press.
                    // Without that support it sends the switch-colour press with no sound.
                    case "XF86Color":
                        CommLogger.Error("<< Color Key pressed >>");
                        if (CheckApi.IsTizenLite() == true)
                        {
                            if (CheckApi.isSupportDefaultColorMode == true)
                            {
                                FeedBack.PlaySound(e.Key.KeyPressedName);
                                if (CheckApi.IsFilterInputBoxCreate == true)
                                {
                                    EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnToggleColor);
                                }
                            }
                            else
                            {
                                EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnSwitchColor);
                            }
                        }
                        break;
                    // The sound depends on default colour mode support. The toggle-colour press is
                    // sent whenever the filter input box exists.
                    case "XF86More":
                        if (CheckApi.isSupportDefaultColorMode == true)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                        }
                        CommLogger.Error("<< More Key pressed >>");
                        if (CheckApi.IsFilterInputBoxCreate == true)
                        {
                            EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnToggleColor);
                        }
                        break;
                    // Digits matter only on the LayoutNumZip pad, where each press restarts the
                    // exit timer with ResourceDef.ExitSeconds. Other pads ignore them here.
                    case "1":
                    case "2":
                    case "3":
                    case "4":
                    case "5":
                    case "6":
                    case "7":
                    case "8":
                    case "9":
                    case "0":
                        if (KeyPadCheck.realPadType == ResourceDef.LayoutNumZip)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                            CommLogger.Error("Timer extend!!");
                            KeyPadMgr.Instance.OnStartTimer(ResourceDef.ExitSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
                        }
                        break;
                    default:
                        break;

                }
            }


        }

    }


}
