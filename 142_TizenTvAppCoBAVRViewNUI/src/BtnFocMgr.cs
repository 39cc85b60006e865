/*
 * Keeps one shared set of pad buttons and a single focused-button name for them. OnCreate walks
 * the parsed XML node list and builds or reuses cached CustomButtons, divider lines and blank
 * spacers. Done-type buttons go in the top layout and the rest in the bottom one, and each button
 * is numbered in two mirrored name/index maps. Window key events and taps then move focus left or
 * right by index, with optional wrap, or up and down between the number row, Done and an external
 * channel list, announcing each change through EventMgr. OnUpdate re-parents the same buttons
 * after a direction change, and OnDestory releases them and unsubscribes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using btn = Tizen.Tv.App.CoBA.VRView.NUI.ResourceDef;

namespace Tizen.Tv.App.CoBA.VRView.NUI{
    /**
     * @brief Layout(a btn parent view)
     */
    class BtnFocMgr{
        /// <summary>
        /// Shared manager, created on the first read of Instance.
        /// </summary>
        private static BtnFocMgr instance;
        /// <summary>
        /// The getter builds the manager lazily on first use. Assigning null makes the next read
        /// construct a new manager, and its constructor subscribes to the EventMgr events again.
        /// </summary>
        public static BtnFocMgr Instance{
            get {
                if(instance == null) {
                    instance = new BtnFocMgr();
                }
                return instance;
            }
            set => instance = value;
        }

        /// <summary>
        /// Set by updateNum2DoneFocus: true only when an Up or Down press actually moved focus onto
        /// Done, false whenever that move was refused.
        /// </summary>
        public bool IsNum2Done { get; set; } = false;
        /// <summary>
        /// When true, updateNum2DoneFocus will not move focus onto Done. Nothing in this class sets
        /// it.
        /// </summary>
        public bool IsDoneHide { get; set; } = false;

        /// <summary>
        /// Becomes true once the private constructor has run; nothing here sets it back to false.
        /// </summary>
        public static bool IsBtnFocMgrCreate;

        /****Layout****/
        private Layout topLayout = null;
        /// <summary>
        /// Parent of the number-row buttons, dividers and spacers. It is raised to the top after
        /// every focus change, and the remove helpers detach children from it only while it is set.
        /// </summary>
        private Layout bottomLayout = null;
        /*
         * @brief Default Focus on xml
         */
        private string defaultFocusBtn = null;
        /// <summary>
        /// Name of the focused button, or null until setFocus succeeds. Key handling compares it
        /// with ResourceDef button names, and killFocus leaves it set.
        /// </summary>
        private string curFocusBtn = null;
        /// <summary>
        /// Last results of getLeftButton and getRightButton, kept so moveFocus can log them after
        /// the move.
        /// </summary>
        private string leftNextFocusBtn = null;
        private string rightNextFocusBtn = null;

        /// <summary>
        /// Bottom means the pad sits at the bottom, so Up goes from the number row to Done; for any
        /// other value the Up and Down roles swap. It also chooses Image or Image1 for action
        /// buttons and which tooltip builder applies.
        /// </summary>
        private TypeDef.Direction curDir = TypeDef.Direction.Bottom;

        /*
         * @brief keep button name <index .name>
         */
        Dictionary<int, string> xmlIndexNameDictionary = null;
        /*
         * @brief keep button name <.name, index >
         */
        Dictionary<string, int> xmlNameIndexDictionary = null;

        /**
         * @brief keep local button count
         */
        private int CustonButtonCnt = 0;

        /// <summary>
        /// Names of buttons whose XML Tips attribute equals the exact string "true";
        /// displayFocusTips shows a tooltip only while one of these has focus.
        /// </summary>
        private ArrayList tipsButton = null;
        /*
         * @brief need loop focus flag
         */
        private bool loopFocusFlag = false;

        /// <summary>
        /// One tap detector attached to every button createPad returns; taps arrive in OnDetected.
        /// </summary>
        private Tap tap = null;
        /// <summary>
        /// Updated by ChannelListCreatedEvent; upNum2chFocus hands focus to the channel list only
        /// while this is true.
        /// </summary>
        private bool IsChannelListCreated = false;
        /// <summary>
        /// Last item count reported by ChListCntChgEvent. A value above zero sends Up to the list;
        /// zero with channel input sends it to the list's Done instead.
        /// </summary>
        public static int currentChannelListCount = 0;

        /// <summary>
        /// Spacer records keyed by button name, so OnUpdate can re-add each spacer next to its
        /// button. blanksInfo holds the same objects in creation order for disposal.
        /// </summary>
        private Dictionary<string, BlankInfo> blankDictionary = null;
        private ArrayList blanksInfo = null;
        /// <summary>
        /// Allocated in OnCreate with XmlParse LineNumber slots, one per line element, in node-list
        /// order.
        /// </summary>
        private LineInfo[] dividers = null;

        /*
         * @brief tooltips information
         */
        private class TipsInfo{
            /// <summary>
            /// Holder for the one tooltip shown at a time, plus data recorded in OnCreate for
            /// flagged buttons.
            /// </summary>
            public TipsInfo(){}

            /// <summary>
            /// Set to "ToolTip" in OnCreate for every button flagged with tips.
            /// </summary>
            public string TipsName;
            public Tooltip Tips;
            /// <summary>
            /// Index of the last flagged button seen in OnCreate; later flagged buttons overwrite
            /// it.
            /// </summary>
            public int TipsParentIndex;
        }

        /// <summary>
        /// Single tooltip slot shared by every flagged button. It is allocated in the constructor,
        /// and its Tips is replaced each time focus lands on a flagged button.
        /// </summary>
        private TipsInfo tipInfo = null;

        private LaunchProcess selfProcess = new LaunchProcess();

        /// <summary>
        /// Chooses what Up does. Default swaps between the number row and Done, Switch2ChannelList
        /// hands keys to the channel list, and Switch2EmptyListDone hands them to the channel
        /// list's Done.
        /// </summary>
        private TypeDef.UPKeySwitchMode upKeySwMode = TypeDef.UPKeySwitchMode.Default;

        private bool isLandScape = true;

        ~BtnFocMgr() {}
        /// <summary>
        /// Detaches the tooltip from its button before disposing it, then clears the whole tipInfo
        /// slot; only the constructor allocates a new one.
        /// </summary>
        private void removeTips()
        {
            // no need remove layout, the top parent will remove tips when remove.
            if(tipInfo.Tips != null)
            {
                tipInfo.Tips.Unparent();
                tipInfo.Tips.Dispose();
                tipInfo.Tips = null;
            }

            tipInfo = null;
        }

        /// <summary>
        /// Spacers are detached from bottomLayout only if it is still set, but are disposed either
        /// way. Both the lookup and the ordered list are then dropped.
        /// </summary>
        private void removeBlanks()
        {
            if(blankDictionary!=null)
            {
                blankDictionary.Clear();
                blankDictionary = null;
            }

            if(blanksInfo!=null)
            {
                // blanksInfo and blankDictionary share the same BlankInfo objects, so clearing the
                // layouts here also empties the dictionary's entries.
                foreach(BlankInfo tmpInfo in blanksInfo)
                {
                    if(tmpInfo.leftBlankLayout!=null)
                    {
                        if(bottomLayout!=null)
                        {
                            bottomLayout.Remove(tmpInfo.leftBlankLayout);
                        }

                        tmpInfo.leftBlankLayout.Dispose();
                        tmpInfo.leftBlankLayout = null;
                    }

                    if(tmpInfo.rightBlankLayout !=null)
                    {
                        if(bottomLayout!=null)
                        {
                            bottomLayout.Remove(tmpInfo.rightBlankLayout);
                        }

                        tmpInfo.rightBlankLayout.Dispose();
                        tmpInfo.rightBlankLayout = null;
                    }
                }

                blanksInfo.Clear();
                blanksInfo = null;
            }
        }

        /// <summary>
        /// Disposes each divider, skipping and logging empty slots. It drops the array so the next
        /// OnCreate allocates one sized to the current LineNumber.
        /// </summary>
        private void removeDividers()
        {
            if(dividers!=null)
            {
                CommLogger.Error($"->> {dividers.Length}, {XmlParse.Instance.LineNumber}" );

                for(int tmpInt=0;tmpInt<dividers.Length;++tmpInt)
                {
                    // A slot stays null when OnCreate met fewer line elements than LineNumber.
                    if(dividers[tmpInt]==null)
                    {
                        CommLogger.Error($"dividers {tmpInt} is null");
                        continue;
                    }

                    if(dividers[tmpInt].divider!=null)
                    {
                        if(bottomLayout!=null)
                        {
                            bottomLayout.Remove(dividers[tmpInt].divider);
                        }

                        dividers[tmpInt].divider.Dispose();
                        dividers[tmpInt].divider = null;
                    }
                }

                dividers = null;
            }
        }

        /// <summary>
        /// Drops the name/index maps and the tooltip name list. getIndex reads
        /// xmlNameIndexDictionary, so every index lookup depends on these maps.
        /// </summary>
        private void removeLists()
        {
            // No need remove layout, the top parent will remove xmlNameIndexDictionary when remove.
            if(xmlNameIndexDictionary!=null)
            {
                xmlNameIndexDictionary.Clear();
                xmlNameIndexDictionary = null;
            }

            if(xmlIndexNameDictionary!=null)
            {
                xmlIndexNameDictionary.Clear();
                xmlIndexNameDictionary = null;
            }

            if(tipsButton!=null)
            {
                tipsButton.Clear();
                tipsButton = null;
            }
        }

        /// <summary>
        /// Teardown order: tap first so no more taps arrive, then the tooltip, then the highlight,
        /// saved key memory, dividers, spacers and lookup tables, and finally the event handlers.
        /// curFocusBtn is not cleared, so a later setFocusButton can still see Action or the colour
        /// toggle as the current focus.
        /// </summary>
        public void OnDestory()
        {
            if(tap!=null)
            {
                tap.Dispose();
            }

            CommLogger.Error("------- << OnDestory >> --------");

            removeTips();

            // Passing false clears the highlight without raising a FocusState.Out event.
            killFocus(false);
            // Forgets the focus stored for the current view's file type, so setFocusButton will
            // not restore it on the next create.
            KeyMemory.Remove(CheckApi.GetFileType(ViewTypes.viewType), false);

            removeDividers();
            removeBlanks();
            removeLists();
            CustonButtonCnt = 0;

            // need reset loop focus flag.
            loopFocusFlag = false;
            CommLogger.Error("Window.Instance.KeyEvent----");
            // Removes the same handlers the constructor and OnCreate added; ChFocusOutEvent and
            // ChDoneFocusOutEvent both point at OnChFocusOutEvent.
            Window.Instance.KeyEvent -= OnKeyEventHandler;
            EventMgr.Instance.ChFocusOutEvent -= OnChFocusOutEvent;
            EventMgr.Instance.ChListCntChgEvent -= OnChListCntChgEvent;
            EventMgr.Instance.LayoutRotateHandlerEvent -= OnLayoutRotateEvent;
            EventMgr.Instance.ChDoneFocusOutEvent -= OnChFocusOutEvent;
            EventMgr.Instance.ChannelListCreatedEvent -= OnChListCreatedEvent;
        }

        /// <summary>
        /// Moves already-built buttons into new parents after a direction change, without creating
        /// anything. It walks NodeList in the same order as OnCreate, so dividers, left spacer,
        /// button and right spacer are re-added in the original sequence. The body only runs when
        /// the dividers array exists, that is after OnCreate.
        /// </summary>
        public void OnUpdate(Layout TopParent, Layout BottomParent, TypeDef.Direction dir)
        {
            CommLogger.Error($"------- << OnUpdate >> --------");

            // Update Direction
            curDir = dir;

            topLayout = TopParent;
            bottomLayout = BottomParent;

            // The cached focus button has its highlight turned off; this method does not focus
            // another button afterwards.
            CustomButton currentFoucs = (CustomButton)CacheButtons.Instance.CurrentFocus;
            if(currentFoucs!=null)
            {
                currentFoucs.OnSetFocus(currentFoucs, false);
            }

            // The default focus is re-read from the XML HighLight value in case the new layout
            // names a different one.
            defaultFocusBtn = XmlParse.Instance.HighLight;

            if(dividers!=null)
            {
                int dividerIndex = 0;
                foreach (XmlParse.CXmlElment elm in XmlParse.Instance.NodeList)
                {
                    CommLogger.Error($"OnUpdate: {elm.Name} {dir} {XmlParse.Instance.LineNumber}" );

                    Layout newLayout = BottomParent;

                    if (elm.Type == btn.BtnTypeLine)
                    {
                        // dividerIndex may not pass LineNumber, and extra line elements are
                        // skipped. Example: with LineNumber 2 and three line elements, only the
                        // first two dividers are re-added.
                        if(dividerIndex < XmlParse.Instance.LineNumber && dividers[dividerIndex].divider!=null)
                        {
                            newLayout.Add(dividers[dividerIndex].divider);
                            dividerIndex++;
                        }

                        continue;
                    }

                    if (elm.Type == btn.BtnTypeDone)
                    {
                        // Done buttons belong to the top layout, as in OnCreate.
                        newLayout = TopParent;
                    }

                    if(elm.Type == btn.BtnTypeImgAction)
                    {
                        // Re-applies the action button's focused images for the new dir; any dir
                        // other than Bottom selects Image1 and ImageFocus1.
                        updateFocusImg(btn.BtnAction, true, dir);
                    }

                    // update & add original
                    int index = getIndex(elm.Name);
                    // Elements that never got an index, such as a skipped toggle or an unsupported
                    // type, have no button to move.
                    if(index==-1)
                    {
                        continue;
                    }

                    BlankInfo tmpBlankInfo = null;
                    // An entry exists only where createPad recorded a spacer, which needs
                    // LeftWidth above zero.
                    if(blankDictionary.ContainsKey(elm.Name))
                    {
                        tmpBlankInfo = blankDictionary[elm.Name];
                    }

                    if(tmpBlankInfo!=null && tmpBlankInfo.leftBlankLayout!=null)
                    {
                        // Adding the left spacer before the button keeps the spacer on the
                        // button's left in the new parent.
                        newLayout.Add(tmpBlankInfo.leftBlankLayout);
                    }

                    CustomButton btnOrigin = CacheButtons.Instance.Get(elm.Name);
                    newLayout.Add(btnOrigin);

                    if(tmpBlankInfo!=null && tmpBlankInfo.rightBlankLayout!=null)
                    {
                        newLayout.Add(tmpBlankInfo.rightBlankLayout);
                    }
                }
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to build the manager. The constructor allocates
        /// the lookup tables, tooltip list and tooltip slot, then subscribes the five EventMgr
        /// handlers that OnDestory removes.
        /// </summary>
        private BtnFocMgr()
        {
            IsBtnFocMgrCreate = true;

            removeLists();
            if(blanksInfo!=null)
            {
                blanksInfo.Clear();
                blanksInfo = null;
            }

            blanksInfo = new ArrayList();

            if(blankDictionary!=null)
            {
                blankDictionary.Clear();
                blankDictionary = null;
            }

            blankDictionary = new Dictionary<string, BlankInfo>();

            xmlNameIndexDictionary = new Dictionary<string, int>();
            xmlIndexNameDictionary = new Dictionary<int, string>();

            if(tipsButton!=null)
            {
                tipsButton.Clear();
                tipsButton = null;
            }

            tipsButton = new ArrayList();

            tipInfo = new TipsInfo();

            // ChFocusOutEvent and ChDoneFocusOutEvent share one handler, since both mean focus has
            // left the channel list.
            EventMgr.Instance.ChFocusOutEvent += OnChFocusOutEvent;
            EventMgr.Instance.ChListCntChgEvent += OnChListCntChgEvent;
            EventMgr.Instance.LayoutRotateHandlerEvent += OnLayoutRotateEvent;
            EventMgr.Instance.ChDoneFocusOutEvent += OnChFocusOutEvent;
            EventMgr.Instance.ChannelListCreatedEvent += OnChListCreatedEvent;
        }

        /// <summary>
        /// Records whether the channel list exists; upNum2chFocus reads it.
        /// </summary>
        private  void OnChListCreatedEvent(bool isCreated)
        {
            IsChannelListCreated = isCreated;
        }

        /// <summary>
        /// Stored in a static field so the count survives a new manager instance.
        /// </summary>
        private void OnChListCntChgEvent(int num)
        {
            currentChannelListCount = num;
        }

        /// <summary>
        /// The channel list or its Done button has given focus back. The name argument is ignored,
        /// and focus returns to the default button through ch2NumFocus.
        /// </summary>
        private void OnChFocusOutEvent(string name)
        {
            ch2NumFocus();
        }

        /// <summary>
        /// Changes how the next Up key behaves; OnCreate also sets this value.
        /// </summary>
        public void UpKeySwichModeSet(TypeDef.UPKeySwitchMode mode)
        {
            upKeySwMode = mode;
        }

        /// <summary>
        /// Builds the pad from XmlParse.Instance.NodeList. Line elements become dividers, and each
        /// supported type goes through createPad. The index grows only when a button is returned,
        /// so buttons are numbered 0..n-1 in XML order with dividers left out; the ±1 steps in
        /// getLeftButton and getRightButton rely on this. Example: nodes [A, line, B, Done] give
        /// A=0, B=1, Done=2 and dividers[0] for the line.
        /// </summary>
        public void OnCreate(Layout TopParent, Layout BottomParent, TypeDef.Direction dir, bool isLandscapeMode, bool isCreateToggle = true, TypeDef.UPKeySwitchMode mode = TypeDef.UPKeySwitchMode.Default, uint setfocustime = 0)
        {
            // bind this function to element
            tap = new Tap(OnDetected);

            // Keeps the tap detector for later; OnDestory disposes it.
            CommLogger.Error($"------ << OnCreate: {TopParent} {BottomParent} {dir} {XmlParse.Instance.LineNumber}>> ------");

            // Update Direction
            isLandScape = isLandscapeMode;
            upKeySwMode = mode;
            topLayout = TopParent;
            bottomLayout = BottomParent;
            curDir = dir;

            int index = 0;
            int dividerIndex = 0;

            // The array is allocated only when absent; a second OnCreate without OnDestory reuses
            // it and overwrites its slots from the start.
            if(dividers==null)
            {
                CommLogger.Error($"Allocate: {XmlParse.Instance.LineNumber}" );
                dividers = new LineInfo[XmlParse.Instance.LineNumber];
            }

            // Init default focus button
            defaultFocusBtn = XmlParse.Instance.HighLight;

            foreach (XmlParse.CXmlElment elm in XmlParse.Instance.NodeList)
            {
                Layout newLayout = BottomParent;

                // Done-type elements are parented to the top layout, and everything else to the
                // bottom one.
                if (elm.Type == btn.BtnTypeDone)
                {
                    newLayout = TopParent;
                }

                if (elm.Type == btn.BtnTypeLine)
                {
                    CommLogger.Error($"Index: {dividerIndex}, {XmlParse.Instance.LineNumber}" );

                    // Extra line elements beyond LineNumber are ignored, so the array is never
                    // indexed out of range.
                    if(dividerIndex>=0 && dividerIndex<XmlParse.Instance.LineNumber)
                    {
                        dividers[dividerIndex] = createLineRect(newLayout, elm.Width, elm.Height);
                        dividerIndex++;
                    }

                    continue;
                }

                if (elm.Type == btn.BtnTypeImgAction
                 || elm.Type == btn.BtnTypeDone
                 || elm.Type == btn.BtnTypeImg
                 || elm.Type == btn.BtnTypeImgChg
                 || elm.Type == btn.BtnTypeImgTitle
                 || elm.Type == btn.BtnTypeImgCHTitle
                 || elm.Type == btn.BtnTypeCheckDone)
                {
                   // When isCreateToggle is false, the colour toggle title button is left out here
                   // because it is expected to be built already; it gets no index.
                   if(elm.Type == btn.BtnTypeImgTitle && elm.Name == btn.BtnToggleColor && isCreateToggle ==false)
                   {
                       CommLogger.Debug("Toggle Button should Created before!!");
                       continue;
                   }

                    CustomButton tmpCButton = null;

                    // In portrait on the option view with this pad type, the first created button,
                    // index 0, gets left-aligned text.
                    if(!KeyPadCheck.IsLandScapeMode && ViewTypes.realPadType == ResourceDef.LayoutMRBOPTUHDBDDEFAULT
                        && ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION
                        && index == 0)
                    {
                      tmpCButton = createPad(newLayout, elm, dir, CustomButton.TextAlign.Left);
                    }
                    else
                    {
                         tmpCButton = createPad(newLayout, elm, dir);
                    }

                    if (tmpCButton != null)
                    {
                        // Only returned buttons get tap detection, and only they get an index.
                        tap.Attach(tmpCButton);

                        // add in dictionary
                        xmlNameIndexDictionary.Add(elm.Name, index);
                        xmlIndexNameDictionary.Add(index, elm.Name);
                        if (elm.Tips == "true")
                        {
                            tipInfo.TipsName = "ToolTip";
                            tipInfo.TipsParentIndex = index;

                            // update button in focus manager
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

            // Key handling starts only after the maps are filled. The hand-off methods remove this
            // handler, and ch2NumFocus adds it back.
            Window.Instance.KeyEvent += OnKeyEventHandler;

            // set focus button
            setFocusButton();
            // Runs after the focus is chosen, so the tooltip follows the restored focus.
            displayFocusTips();

            KeyMap.Instance.UnGrabKey();
            // Releasing and then grabbing re-registers the pad's key grabs for this pad.
            KeyMap.Instance.GrabKey();

            // Keeps the bottom row above other views once it is built.
            bottomLayout.RaiseToTop();
        }

        /// <summary>
        /// Picks the first focus. It keeps Action or the colour toggle if one was focused before,
        /// then tries the focus saved in KeyMemory for this view's file type, then
        /// CheckApi.PreviousInputKey, and last the XML default. setFocus itself falls back to the
        /// default when a name has no index.
        /// </summary>
        private void setFocusButton()
        {
            // Add for Performance UA script, ONLY for test, not to action. [Back to TVView]
            CommLogger.Error("[PERFORMANCE_TEST] setFocusButton START");

            if(curFocusBtn==btn.BtnAction)
            {
                // channel edit & filter zip line should not focus on default after exit
                setFocus(btn.BtnAction);
            }
            else if(curFocusBtn==btn.BtnToggleColor)
            {
                // very special for toggle
                setFocus(btn.BtnToggleColor);
            }
            else
            {
                string prePadType;
                string preFocusButton;
                // get last session from touch key.
                string FilaName = CheckApi.GetFileType(ViewTypes.viewType);
                if (KeyMemory.GetMemory(FilaName, out prePadType, out preFocusButton))
                {
                    CommLogger.Error(prePadType+", "+preFocusButton);
                    // A saved focus is used only when it was stored for the same pad type;
                    // otherwise the later fallbacks apply.
                    if (preFocusButton != null && ViewTypes.realPadType != null && prePadType == ViewTypes.realPadType)
                    {
                        setFocus(preFocusButton);
                        return;
                    }
                }

                // Add for Performance UA script, ONLY for test, not to action. [Back to TVView]
                if (CheckApi.PreviousInputKey != null)
                {
                    setFocus(CheckApi.PreviousInputKey);
                    // Cleared after use so the previous key decides focus only once.
                    CheckApi.PreviousInputKey = null;
                }
                else
                {
                    setFocus(defaultFocusBtn);
                    CommLogger.Error("[PERFORMANCE_TEST] setFocusButton END");
                }
            }
        }

        /// <summary>
        /// Runs on key release of Left or Right. If focus now rests on the first or last button,
        /// the next press at that edge wraps. Example: buttons A, B, C with First A and Last C:
        /// Left from B lands on A and releasing sets the flag; a second Left wraps to C.
        /// </summary>
        private void setLoopFocus()
        {
            if(curFocusBtn == XmlParse.Instance.FirstBtn || curFocusBtn == XmlParse.Instance.LastBtn)
            {
                loopFocusFlag = true;
            }
        }

        /// <summary>
        /// moveFocus calls this after every move, so wrapping applies only to the press that
        /// follows a release at an edge.
        /// </summary>
        private void resetLoopFocus()
        {
            if(loopFocusFlag)
            {
                loopFocusFlag = false;
            }
        }

        /// <summary>
        /// Turns off the current button's highlight but keeps its name. With isSendEvent false, no
        /// FocusState.Out event is raised.
        /// </summary>
        public void killFocus(bool isSendEvent = true)
        {
            if(string.IsNullOrWhiteSpace(curFocusBtn))
            {
                CommLogger.Error("Null button !!");
                return;
            }

            updateFocusImg(curFocusBtn, false, curDir);

            if(isSendEvent) EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);
        }

        /// <summary>
        /// Focuses the named button if it has an index, otherwise the XML default. If neither is
        /// indexed it only logs, and curFocusBtn stays unchanged.
        /// </summary>
        private void setFocus(string button)
        {
            if(button==null)
            {
                CommLogger.Error("Null button !!");
                return;
            }

            int index = getIndex(button);
            if(index != -1)
            {
                curFocusBtn = button;
                updateFocusImg(button, true, curDir);
                EventMgr.Instance.OnFocusEvent(button, EventMgr.FocusState.On);
            }
            else
            {
                index = getIndex(defaultFocusBtn);
                CommLogger.Debug("Default Focus: " + defaultFocusBtn +" !");
                if (index != -1)
                {
                    curFocusBtn = defaultFocusBtn;
                    updateFocusImg(defaultFocusBtn, true, curDir);
                    EventMgr.Instance.OnFocusEvent(defaultFocusBtn, EventMgr.FocusState.On);
                }
                else
                {
                    CommLogger.Error("Please check default focus!!");
                }
            }
        }

        /// <summary>
        /// Returns the name one index lower, or LastBtn when wrapping from FirstBtn, or the same
        /// name at FirstBtn without wrap. Done and unknown names give null, so updateLeftFocus
        /// makes no change.
        /// </summary>
        private string getLeftButton()
        {
            if(curFocusBtn == null)
            {
                return null;
            }

            if(curFocusBtn == btn.BtnDone)
            {
                return null;
            }

            int index = getIndex(curFocusBtn);
            if(index != -1)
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
                    // Safe only because indices are contiguous; the first button is handled above,
                    // so index - 1 is at least zero.
                    return xmlIndexNameDictionary[index - 1];
                }
            }

            CommLogger.Error("Return Null button name, Please check Button name.");
            return null;
        }

        /// <summary>
        /// Mirror of getLeftButton: one index higher, FirstBtn when wrapping from LastBtn, or the
        /// same name at LastBtn without wrap.
        /// </summary>
        private string getRightButton()
        {
            if(curFocusBtn == null)
            {
                return null;
            }

            if(curFocusBtn == btn.BtnDone)
            {
                return null;
            }

            int index = getIndex(curFocusBtn);
            if(index != -1)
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
                    // LastBtn is handled above, so index + 1 names an existing button while
                    // LastBtn is the highest-indexed one.
                    return xmlIndexNameDictionary[index + 1];
                }
            }

            CommLogger.Error("Return Null button name, Please check Button name.");
            return null;
        }

        /// <summary>
        /// Builds a tooltip only when the pad is at the bottom. It is anchored at the button's top
        /// centre with UnitPositionY -1 so it sits above. Left maps to a bottom-left pivot with the
        /// arrow image on the right, Right to the reverse, and Center to a bottom-centre pivot with
        /// the arrow on top.
        /// </summary>
        private void CreateBottomTip(string name, TypeDef.Direction dir, XmlParse.CXmlElment elm, TypeDef.Move arrowMv)
        {
            int index = getIndex(name);
            if(index==-1)
            {
                return;
            }

            string tips = elm.Text;

            if (dir == TypeDef.Direction.Bottom)
            {
                // Bottom tooltips need the element's Text; without it no tooltip is built.
                if(tips == null)
                {
                    CommLogger.Error("Tips Text is Null, Please check your xml file.");
                    return;
                }

                tipInfo.Tips = new Tooltip("C_TooltipSingleLine_01", tips);
                tipInfo.Tips.ParentOrigin = Tizen.NUI.ParentOrigin.TopCenter;
                tipInfo.Tips.UnitPositionY = -1;

                if (arrowMv == TypeDef.Move.Left)
                {
                    tipInfo.Tips.PivotPoint = Tizen.NUI.PivotPoint.BottomLeft;
                    tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.Right;
                }
                else if(arrowMv == TypeDef.Move.Right)
                {
                    tipInfo.Tips.PivotPoint = Tizen.NUI.PivotPoint.BottomRight;
                    tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.Left;
                }
                else if(arrowMv == TypeDef.Move.Center)
                {
                    tipInfo.Tips.PivotPoint = Tizen.NUI.PivotPoint.BottomCenter;
                    tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.Top;
                }
                else
                {
                    CommLogger.Error($"Please check parameters,Now not support this Pos {arrowMv}.");
                }
            }
        }

        /// <summary>
        /// Builds a tooltip only when the pad is at the top. It is anchored at the button's bottom
        /// centre with UnitPositionY 1 so it sits below. The action button shows Text1 instead of
        /// Text and gets no tooltip when Text1 is missing.
        /// </summary>
        private void CreateTopTip(string name, TypeDef.Direction dir, XmlParse.CXmlElment elm, TypeDef.Move arrowMv)
        {
            int index = getIndex(name);
            if(index==-1)
            {
                return;
            }

            string tips = elm.Text;

            if (dir == TypeDef.Direction.Top)
            {
                if(name == btn.BtnAction && elm.Text1 == null)
                {
                    CommLogger.Error("Tips Text is Null, Please check your xml file.");
                    return;
                }

                if(name == btn.BtnAction) tips = elm.Text1;

                tipInfo.Tips = new Tooltip("C_TooltipSingleLine_01", tips);
                tipInfo.Tips.ParentOrigin = ParentOrigin.BottomCenter;
                tipInfo.Tips.UnitPositionY = 1;

                if (arrowMv == TypeDef.Move.Left)
                {
                    tipInfo.Tips.PivotPoint = Tizen.NUI.PivotPoint.TopLeft;
                    tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.BottomRight;
                }
                else if(arrowMv == TypeDef.Move.Right)
                {
                    tipInfo.Tips.PivotPoint = Tizen.NUI.PivotPoint.TopRight;
                    tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.BottomLeft;
                }
                else if(arrowMv == TypeDef.Move.Center)
                {
                    tipInfo.Tips.PivotPoint = Tizen.NUI.PivotPoint.TopCenter;
                    tipInfo.Tips.ArrowPosition = Tooltip.ArrowImagePosition.Bottom;
                }
                else
                {
                    CommLogger.Error($"Please check parameters,Now not support this Pos {arrowMv}.");
                }
            }
        }

        /// <summary>
        /// Both builders are called, but each checks dir, so at most one creates a tooltip.
        /// Afterwards Left placement shifts the tooltip by -4 units on X, Right by 4, and Center
        /// stays put.
        /// </summary>
        private void CreateToolTip(string name, TypeDef.Direction dir, XmlParse.CXmlElment elm, TypeDef.Move arrowMv)
        {
            // special process for pl language
            if (btn.BtnSecure ==name && ViewTypes.realPadType == ResourceDef.LayoutMbrNumDefault
                    && EnviromentCheck.GetLanguage() == "pl_PL.utf8")
            {
                // For this button, pad type and locale the tooltip is forced to the left-side
                // placement, including the -4 unit shift.
                arrowMv = TypeDef.Move.Left;
            }

            CreateBottomTip(name, dir, elm, arrowMv);
            CreateTopTip(name, dir, elm, arrowMv);

            CommLogger.Error($"CreateTopTip: {name} {dir} {arrowMv}" );

            if(tipInfo.Tips == null)
            {
                return;
            }

            tipInfo.Tips.PositionUsesPivotPoint = true;

            if(arrowMv == TypeDef.Move.Left)
            {
                tipInfo.Tips.UnitPositionX = -4;
            }
            else if(arrowMv == TypeDef.Move.Right)
            {
                tipInfo.Tips.UnitPositionX = 4;
            }
        }

        /// <summary>
        /// Replaces any existing tooltip with one for the named button. The element's Align picks
        /// the placement: AlignCenter gives Center, AlignLeft gives Left, and any other value,
        /// including none, gives Right.
        /// </summary>
        private void CreateTips(string name, TypeDef.Direction dir)
        {
            int index = getIndex(name);
            if(index == -1)
            {
                return;
            }

            XmlParse.CXmlElment elm = XmlParse.Instance.ElmentDictionary[name];
            CustomButton tmpCButton = CacheButtons.Instance.Get(name);

            if(tipInfo.Tips != null)
            {
                if(tmpCButton == null)
                {
                    CommLogger.Error("Done button is null, dir: " + dir + "name: " + name);
                }
                else
                {
                    // The old tooltip is removed from the named button before it is disposed.
                    tmpCButton.Remove(tipInfo.Tips);
                }

                tipInfo.Tips.Dispose();
                tipInfo.Tips = null;
            }

            if(ResourceDef.AlignCenter == elm.Align)
            {
                CreateToolTip(name, dir, elm, TypeDef.Move.Center);
            }
            else if(ResourceDef.AlignLeft == elm.Align)
            {
                CreateToolTip(name, dir, elm, TypeDef.Move.Left);
            }
            else
            {
                CreateToolTip(name, dir, elm, TypeDef.Move.Right);
            }

            // The Tooltip is used as a condition, so this branch runs only once a tooltip has been
            // built.
            if (tipInfo.Tips)
            {
                if(!KeyPadCheck.IsLandScapeMode)
                {
                    // Portrait tooltips are drawn at 75% width and height.
                    tipInfo.Tips.Scale = new Vector3(0.75f, 0.75f, 1);
                }

                if(tmpCButton == null)
                {
                    CommLogger.Error("Done button is null, dir: " + dir + "name: " + name);
                    return;
                }

                tmpCButton.Add(tipInfo.Tips);
            }
        }

        /// <summary>
        /// Used when Return is pressed on the action button, so the following displayFocusTips
        /// builds a fresh tooltip from the element text.
        /// </summary>
        private void removeFocusTips()
        {
            if(tipInfo.Tips != null)
            {
                CommLogger.Error($"CurDir is: {curDir}.");

                tipInfo.Tips.Unparent();
                tipInfo.Tips.Dispose();
                tipInfo.Tips = null;
            }
        }

        /// <summary>
        /// Called after every focus change. A flagged button gets a new tooltip; for any other
        /// button, an existing tooltip is disposed.
        /// </summary>
        private void displayFocusTips()
        {
            CommLogger.Error("displayFocusTips " + curFocusBtn);

            if (tipsButton.Contains(curFocusBtn))
            {
                int index = getIndex(curFocusBtn);
                if (index != -1)
                {
                    CommLogger.Error($"Create Tips : {curFocusBtn} {curDir}.");
                    CreateTips(curFocusBtn, curDir);
                }
            }
            else
            {
                if(tipInfo.Tips != null)
                {
                    tipInfo.Tips.Unparent();
                    tipInfo.Tips.Dispose();
                    tipInfo.Tips = null;
                }
            }
        }

        /// <summary>
        /// Order matters: the old button loses its highlight and raises Out before the new one
        /// gains it and raises On, and only then does curFocusBtn change. At an edge without wrap
        /// the same button goes through Out and On again.
        /// </summary>
        private void updateLeftFocus()
        {
            leftNextFocusBtn = getLeftButton();
            if(leftNextFocusBtn == null)
            {
                return;
            }

            updateFocusImg(curFocusBtn, false, curDir);
            EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

            updateFocusImg(leftNextFocusBtn, true, curDir);
            EventMgr.Instance.OnFocusEvent(leftNextFocusBtn, EventMgr.FocusState.On);

            curFocusBtn = leftNextFocusBtn;

            displayFocusTips();

            bottomLayout.RaiseToTop();
        }

        /// <summary>
        /// Same steps as updateLeftFocus, using getRightButton.
        /// </summary>
        private void updateRightFocus()
        {
            rightNextFocusBtn = getRightButton();
            if(rightNextFocusBtn == null)
            {
                return;
            }

            updateFocusImg(curFocusBtn, false, curDir);
            EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

            updateFocusImg(rightNextFocusBtn, true, curDir);
            EventMgr.Instance.OnFocusEvent(rightNextFocusBtn, EventMgr.FocusState.On);

            curFocusBtn = rightNextFocusBtn;

            displayFocusTips();

            bottomLayout.RaiseToTop();
        }

        /// <summary>
        /// Moves focus from the number row to Done only when the top layout exists, Done is not
        /// hidden, focus is not already on Done and Done has an index. It also raises a layout move
        /// Up. IsNum2Done records whether the move happened.
        /// </summary>
        private void updateNum2DoneFocus()
        {
            if (topLayout != null && !IsDoneHide && curFocusBtn != btn.BtnDone && getIndex(btn.BtnDone) != -1)
            {
                updateFocusImg(curFocusBtn, false, curDir);
                EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

                updateFocusImg(btn.BtnDone, true, curDir);
                EventMgr.Instance.OnFocusEvent(btn.BtnDone, EventMgr.FocusState.On);
                EventMgr.Instance.OnLayoutMoveEvent(TypeDef.Move.Up);

                curFocusBtn = btn.BtnDone;

                displayFocusTips();

                bottomLayout.RaiseToTop();

                IsNum2Done = true;
            }
            else
            {
                IsNum2Done = false;
            }
        }

        /// <summary>
        /// Hands keys to the channel list by removing the window key handler; ch2NumFocus restores
        /// it when the list gives focus back. A non-empty list gets ChFocusGetEvent, an empty list
        /// with channel input gets ChDoneFocusInEvent, and otherwise nothing changes.
        /// </summary>
        private void upNum2chFocus()
        {
            if( topLayout != null && upKeySwMode == TypeDef.UPKeySwitchMode.Switch2ChannelList && IsChannelListCreated)
            {
                if(currentChannelListCount > 0)
                {
                    updateFocusImg(curFocusBtn, false, curDir);
                    EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

                    Window.Instance.KeyEvent -= OnKeyEventHandler;
                    EventMgr.Instance.OnChFocusGetEvent(curFocusBtn);
                }
                else if(currentChannelListCount==0 && CheckApi.IsChannelInput)
                {
                    updateFocusImg(curFocusBtn, false, curDir);
                    EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

                    Window.Instance.KeyEvent -= OnKeyEventHandler;
                    EventMgr.Instance.OnChDoneFocusInEvent(curFocusBtn);
                }
            }
        }

        /// <summary>
        /// Hands keys to the channel list's Done button whenever this mode is set, whatever the
        /// list's state.
        /// </summary>
        private void upNum2ChDoneFocus()
        {
            if(upKeySwMode == TypeDef.UPKeySwitchMode.Switch2EmptyListDone)
            {
                updateFocusImg(curFocusBtn, false, curDir);
                EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

                Window.Instance.KeyEvent -= OnKeyEventHandler;
                EventMgr.Instance.OnChDoneFocusInEvent(curFocusBtn);
            }
        }

        /// <summary>
        /// Restores key handling and focuses the default button, not the button that was focused
        /// before the hand-off. It must follow a hand-off that removed the handler, because events
        /// accept duplicate subscriptions and each key would then arrive twice.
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
        /// Only acts while Done has focus and has an index. Focus returns to the default button,
        /// and a layout move Down is raised.
        /// </summary>
        private void updateDone2NumFocus()
        {
            if(curFocusBtn == btn.BtnDone && getIndex(btn.BtnDone) != -1)
            {
                updateFocusImg(curFocusBtn, false, curDir);
                EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

                updateFocusImg(defaultFocusBtn, true, curDir);
                EventMgr.Instance.OnFocusEvent(defaultFocusBtn, EventMgr.FocusState.On);
                EventMgr.Instance.OnLayoutMoveEvent(TypeDef.Move.Down);

                curFocusBtn = defaultFocusBtn;

                displayFocusTips();

                bottomLayout.RaiseToTop();
            }
        }

        /// <summary>
        /// Left and Right always step by index. In Default mode, Up and Down swap between the
        /// number row and Done, with the roles reversed when curDir is not Bottom. The two switch
        /// modes handle only Up, and only when curDir is Bottom; Down does nothing in those modes.
        /// Every call ends by clearing the wrap flag.
        /// </summary>
        private void moveFocus(TypeDef.Move mv)
        {
            if(TypeDef.Move.Left == mv)
            {
                updateLeftFocus();
                EventMgr.Instance.OnToggleUpdateEventHandler();
            }
            else if(TypeDef.Move.Right == mv)
            {
                updateRightFocus();
                EventMgr.Instance.OnToggleUpdateEventHandler();
            }
            else if(mv == TypeDef.Move.Up)
            {
                if(upKeySwMode == TypeDef.UPKeySwitchMode.Default)
                {
                    if(curDir == TypeDef.Direction.Bottom)
                    {
                        updateNum2DoneFocus();
                    }
                    else
                    {
                        updateDone2NumFocus();
                    }

                    EventMgr.Instance.OnToggleUpdateEventHandler();
                }
                else if( upKeySwMode == TypeDef.UPKeySwitchMode.Switch2ChannelList)
                {
                    if(curDir == TypeDef.Direction.Bottom)
                    {
                        upNum2chFocus();
                        EventMgr.Instance.OnToggleUpdateEventHandler();
                    }
                }
                else if( upKeySwMode == TypeDef.UPKeySwitchMode.Switch2EmptyListDone)
                {
                    if(curDir == TypeDef.Direction.Bottom)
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
                if(upKeySwMode == TypeDef.UPKeySwitchMode.Default)
                {
                    if(curDir == TypeDef.Direction.Bottom)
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

            CommLogger.Error($"Create: {mv} Dir:{curDir} Default: {defaultFocusBtn} Cur: {curFocusBtn} Left: {leftNextFocusBtn} Right: {rightNextFocusBtn}");

            resetLoopFocus();
        }

        /// <summary>
        /// Sets a button's highlight state and swaps its icon. Names with no XML element or no
        /// index are ignored. Action images use Image and ImageFocus when dir is Bottom and Image1
        /// and ImageFocus1 otherwise, all prefixed with LocalImgPath.
        /// </summary>
        private void updateFocusImg(string name, bool isFocusOn, TypeDef.Direction dir)
        {
            if (string.IsNullOrEmpty(name))
            {
                CommLogger.Error("Name is null!");
                return;
            }

            if (!XmlParse.Instance.ElmentDictionary.ContainsKey(name))
            {
                CommLogger.Error("The dictionary not contains " + name + " button!");
                return;
            }

            XmlParse.CXmlElment elm = XmlParse.Instance.ElmentDictionary[name];

            int index = getIndex(name);
            if(index==-1)
            {
                return;
            }

            CustomButton tmpCButton =
            CacheButtons.Instance.Get(name);

            if (tmpCButton != null)
            {
                tmpCButton.OnSetFocus(tmpCButton, isFocusOn);
                if(elm.Type==btn.BtnTypeImgAction)
                {
                    if(dir == TypeDef.Direction.Bottom)
                    {
                         updateIconButton(name, isFocusOn, XmlParse.Instance.LocalImgPath + elm.Image, XmlParse.Instance.LocalImgPath + elm.ImageFocus);
                    }
                    else
                    {
                        updateIconButton(name, isFocusOn, XmlParse.Instance.LocalImgPath + elm.Image1, XmlParse.Instance.LocalImgPath + elm.ImageFocus1);
                    }
                }
                else
                {
                    updateIconButton(name, isFocusOn, XmlParse.Instance.LocalImgPath + elm.Image, XmlParse.Instance.LocalImgPath + elm.ImageFocus);
                }
            }
        }

        /// <summary>
        /// Only ImgChg, ImgAction and ImgCHTitle buttons swap icons: iconPath when not focused,
        /// iconPath1 when focused. Every other type just gets a layout refresh.
        /// </summary>
        private void updateIconButton(string name, bool isFocusOn, string iconPath, string iconPath1)
        {
            int index = getIndex(name);
            if(index == -1)
            {
                return;
            }

            CustomButton btn = CacheButtons.Instance.Get(name);
            if (btn == null)
            {
                CommLogger.Error("button is null!");
                return;
            }

            XmlParse.CXmlElment elm = XmlParse.Instance.ElmentDictionary[name];
            string type = elm.Type;

            if(type == ResourceDef.BtnTypeImgChg || type == ResourceDef.BtnTypeImgAction || type == ResourceDef.BtnTypeImgCHTitle)
            {
                if (!isFocusOn)
                {
                    btn.IconURL = iconPath;
                }
                else
                {
                    btn.IconURL = iconPath1;
                }
            }

            btn.UpdateLayout();
        }

        /// <summary>
        /// The sizes are taken from the event's parameter; the isLandScape field is left unchanged.
        /// </summary>
        private void OnLayoutRotateEvent(bool isLandScape)
        {
            CommLogger.Error("OnLayoutRotateEvent");
            updateAllCustomBtns(isLandScape);
        }

        /**
         * @brief update all custombutton, All in @xmlNameIndexDictionary need update
         * @param: isLandScape
         *      true, realword size is xml landscape size
         *      false, realword size is xml portrait size
         */
        private void updateAllCustomBtns(bool isLandScape)
        {
            // Done and line elements are skipped. Each other cached button gets the portrait or
            // landscape size from its XML element, then a layout refresh.
            foreach(XmlParse.CXmlElment elm in XmlParse.Instance.NodeList)
            {
                if(elm==null)
                {
                    continue;
                }

                if(elm.Name == btn.BtnDone || elm.Name == btn.BtnLine) continue;

                if(elm!=null && elm.Name!=null)
                {
                    CustomButton tmpCButton = CacheButtons.Instance.Get(elm.Name);
                    if(tmpCButton!=null)
                    {
                        if(!isLandScape)
                        {
                            tmpCButton.UnitSizeWidth = elm.PotriateWidth;
                            tmpCButton.UnitSizeHeight = elm.PotriateHeight;
                        }
                        else
                        {
                            tmpCButton.UnitSizeWidth = elm.Width;
                            tmpCButton.UnitSizeHeight = elm.Height;
                        }

                        tmpCButton.UpdateLayout();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the button's position in the row, or -1 when the name was never indexed. Callers
        /// must pass a non-null name, because Dictionary.ContainsKey throws on null.
        /// </summary>
        private int getIndex(string name)
        {
            if (!xmlNameIndexDictionary.ContainsKey(name))
            {
                CommLogger.Error("Current Focus On: " + name + ", But not Exist!");
                return -1;
            }

            return xmlNameIndexDictionary[name];
        }

        /// <summary>
        /// Order of rules: views other than the option view get no portrait blank. Pad types other
        /// than LayoutTvKey always get one. For LayoutTvKey, European or separated-colour-key
        /// products get one. Otherwise the blank is dropped only when the country id is 14 and
        /// IsValsalinDTV is set.
        /// </summary>
        private bool IsCreateBlankInPortrait()
        {
            CommLogger.Error("IsCreateBlankInPortrait START");

            if(ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
            {
                return false;
            }

            if(ViewTypes.realPadType != ResourceDef.LayoutTvKey)
            {
                return true;
            }

            // These checks come before the thread join, so when either holds the answer is
            // returned without waiting for the background check.
            if(CheckApi.isSupportEuropeanModel || TVProductCheck.HasSeparatedColorKey())
            {
                return true;
            }

            // wait thread end
            WorkThread.valsalinCheckThread?.Join();

            // only when Europe model and ValsalinDtv, to reduce original blank.
            if(EnviromentCheck.GetCountryId()!=14 || !TVProductCheck.IsValsalinDTV)
            {
                // Any country id other than 14, or a product without the IsValsalinDTV flag, keeps
                // the portrait blank.
                return true;
            }

            CommLogger.Error("IsCreateBlankInPortrait END");
            return false;
        }

        /// <summary>
        /// Returns the cached button for the element, resized and re-texted, or builds and caches a
        /// new one. A left spacer is added to the parent first so it sits left of the button.
        /// Landscape uses LeftWidth (one less on the AOT model with MRBOPTUHDBDDEFAULT), and
        /// portrait uses width 2 when allowed. Example: LeftWidth 3 gives 3 in landscape, 2 on that
        /// model, and 2 in portrait.
        /// </summary>
        private CustomButton createPad(Layout parent, XmlParse.CXmlElment elm, TypeDef.Direction dir, CustomButton.TextAlign textAlign = CustomButton.TextAlign.Mid)
        {
            if (string.IsNullOrEmpty(elm.Name))
            {
                CommLogger.Error("Error Button Name!!");
                return null;
            }

            CommLogger.Error($"{elm.Name} {dir} {XmlParse.Instance.LineNumber} {elm.LeftWidth} {elm.RightWidth}" );

            CustomButton btnOrigin =null;

            // Only the left spacer is ever filled here; rightBlankLayout stays null.
            BlankInfo tmpBlankInfo = new BlankInfo();
            bool isNeedAllocate = false;
            CustomButton custBtn = null;
            custBtn = CacheButtons.Instance.Get(elm.Name);

            if(elm.LeftWidth > 0)
            {
                if(!KeyPadCheck.IsLandScapeMode)
                {
                    if(IsCreateBlankInPortrait())
                    {
                        tmpBlankInfo.leftBlankLayout = CreateBlankRect(parent, 2, elm.Height);
                    }
                }
                else
                {
                    if(TVProductCheck.IsAOTModel() && ViewTypes.realPadType == ResourceDef.LayoutMRBOPTUHDBDDEFAULT)
                    {
                      tmpBlankInfo.leftBlankLayout = CreateBlankRect(parent, elm.LeftWidth-1, elm.Height);
                    }
                    else
                    {
                        tmpBlankInfo.leftBlankLayout = CreateBlankRect(parent, elm.LeftWidth, elm.Height);
                    }
                }
            }

            if (custBtn != null)
            {
                isNeedAllocate = false;

                btnOrigin = custBtn;

                // A cached button is re-added to the new parent instead of being rebuilt.
                parent.Add(btnOrigin);

                if(!KeyPadCheck.IsLandScapeMode && elm.Name != btn.BtnDone)
                {
                    if(TVProductCheck.IsAOTModel()
                        && (ViewTypes.realPadType==ResourceDef.LayoutMRBOPTUHDBDDEFAULT
                            || ViewTypes.realPadType == ResourceDef.LayoutZenvoTixContent
                            )
                    )
                    {
                        // Portrait buttons are shrunk to square 6 units on these pad types and 7
                        // units elsewhere; the icon size matches.
                        custBtn.UnitSizeWidth = 6;
                        custBtn.UnitSizeHeight = 6;

                        custBtn.IconHeight = 6;
                        custBtn.IconWidth = 6;
                        if(elm.Name==btn.BtnPlayBack)
                        {
                            // PlayBack's text is right-aligned in this portrait case.
                            textAlign = CustomButton.TextAlign.Right;
                        }
                    }
                    else
                    {
                        custBtn.UnitSizeWidth = 7;
                        custBtn.UnitSizeHeight = 7;

                        custBtn.IconHeight = 7;
                        custBtn.IconWidth = 7;
                    }

                    // Applies the new sizes to the parent's layout straight away.
                    parent.UpdateLayout();
                }

                if (elm.Name == btn.BtnDone)
                {
                    // The Done label is rebuilt from the current Title, so a cached Done shows the
                    // title of the current XML. The focused and normal variants differ only in
                    // colour.
                    custBtn.FocusText = "<color value='0xFF000000'>\uF009</color> <color value='0xFF000000'>" + elm.Title + "</color>";
                    custBtn.NormalText = "<color value='0xFFFFFFFF'>\uF009</color> <color value='0xFFFFFFFF'>" + elm.Title + "</color>";

                    CommLogger.Error("custBtn.NormalText " + custBtn.NormalText);
                    custBtn.Text = custBtn.NormalText;
                }
                else
                {
                    if ((elm.Type == btn.BtnTypeImgTitle || elm.Type == btn.BtnTypeImgCHTitle) && !string.IsNullOrWhiteSpace(elm.Title))
                    {
                        // A cached title button takes the XML title only when one is given;
                        // otherwise it keeps its old text.
                        custBtn.Text = elm.Title;
                    }
                }

                CommLogger.Error("[CACHE]: Using cache button");
            }
            else
            {
                // No cached button exists, so one is built and later saved under the element name.
                isNeedAllocate = true;

                if (elm.Type == btn.BtnTypeDone)
                {
                    // Done needs an existing parent; without one nothing is built or cached.
                    if (parent == null)
                    {
                        CommLogger.Error("Error Occurs! Try to Create Done Btn, But Layout may not exist. Please check Layout or Xml file!");
                        return null;
                    }

                    btnOrigin = createDoneButton(parent, elm.Title, elm.Width, elm.Height, elm.TextWidth, elm.TextHeight, elm.TextSize, elm.FocusScale);
                }
                else if (elm.Type == btn.BtnTypeCheckDone)
                {
                    btnOrigin = createCheckDoneButton(parent, elm.Title, elm.Width, elm.Height, elm.TextWidth, elm.TextHeight, elm.TextSize, elm.FocusScale);
                }
                else if (elm.Type == btn.BtnTypeImg || elm.Type == btn.BtnTypeImgChg || elm.Type == btn.BtnTypeImgAction
                         || elm.Type == btn.BtnTypeImgTitle || elm.Type == btn.BtnTypeImgCHTitle)
                {
                    int pad_w = elm.Width;
                    int pad_h = elm.Height;
                    int img_w = elm.ImageWidth;
                    int img_h = elm.ImageHeight;

                    if(!KeyPadCheck.IsLandScapeMode && elm.Name != btn.BtnDone)
                    {
                        if(TVProductCheck.IsAOTModel()
                        && (ViewTypes.realPadType==ResourceDef.LayoutMRBOPTUHDBDDEFAULT
                            || ViewTypes.realPadType == ResourceDef.LayoutZenvoTixContent
                            )
                        )
                        {
                            // Same portrait sizing rule as the cached path, applied before the
                            // button is built.
                            pad_w = 6;
                            pad_h = 6;
                            img_w = 6;
                            img_h = 6;
                            if(elm.Name==btn.BtnPlayBack)
                            {
                                textAlign = CustomButton.TextAlign.Right;
                            }
                        }
                        else
                        {
                            pad_w = 7;
                            pad_h = 7;
                            img_w = 7;
                            img_h = 7;
                        }
                    }

                    if (elm.Type == btn.BtnTypeImg || elm.Type == btn.BtnTypeImgChg || elm.Type == btn.BtnTypeImgAction)
                    {
                        // The action button is built with Image1 when the pad is not at the
                        // bottom. Scale is parsed with the invariant culture, so "1.5" reads the
                        // same under any system language.
                        btnOrigin = createIconButton(parent, elm.PlaneType, elm.PlanePreset, elm.IconPreset, elm.Name,
                                               pad_w, pad_h, XmlParse.Instance.LocalImgPath + ((elm.Type == btn.BtnTypeImgAction && dir != TypeDef.Direction.Bottom) ? elm.Image1 : elm.Image), elm.FocusScale,
                                               System.Convert.ToSingle(elm.Scale, CultureInfo.InvariantCulture),
                                               img_w, img_h);
                    }
                    else
                    {
                        btnOrigin = createIconTextButton(parent, elm.PlaneType, elm.PlanePreset, elm.IconPreset, elm.Name, pad_w, pad_h, elm.Title,
                        XmlParse.Instance.LocalImgPath + elm.Image, elm.TextWidth, elm.TextHeight, elm.TextSize, elm.FocusScale,
                        System.Convert.ToSingle(elm.Scale, CultureInfo.InvariantCulture), img_w, img_h, textAlign);
                    }
                }
                else
                {
                    CommLogger.Error("Please check your xml file, not support this type now ," + elm.Name + ":" + elm.Type + " !!");
                    return null;
                }
            }

            // The spacer is recorded under the same condition that created it, so OnUpdate and
            // removeBlanks find only spacers that exist. A second element with the same name makes
            // Dictionary.Add throw.
            if(elm.LeftWidth > 0)
            {
                if(KeyPadCheck.IsLandScapeMode || IsCreateBlankInPortrait())
                {
                    blanksInfo.Add(tmpBlankInfo);
                    blankDictionary.Add(elm.Name,tmpBlankInfo);
                }
            }

            if(isNeedAllocate)
            {
                // Only newly built buttons are saved; reused ones are already in the cache.
                CacheButtons.Instance.Save(elm.Name,btnOrigin);
            }

            return btnOrigin;
        }

        /// <summary>
        /// Builds a vertical icon-and-text button, adds it to the parent and returns it. Scale
        /// stretches only the plate's X axis, and images default to 8 by 8 units.
        /// </summary>
        private CustomButton createIconTextButton(Layout parent, string type, string planePreset, string iconPreset, string name, int width, int height,
         string title, string iconPath, int text_width, int text_height, int text_size, float focusScale, float scale = 1.0f, int imageWidth = 8,
         int imageHeight = 8, CustomButton.TextAlign textAlign = CustomButton.TextAlign.Mid)
        {
            CustomButton newCustomButton = new CustomButton(type, CustomButton.Align.Vertical, imageWidth, imageHeight,
            text_width, text_height, text_size, focusScale, textAlign, false)
            {
                Name = name,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(scale, 1, 1),
                Style = CustomButton.Styles.ICONTEXT,
                Text = title,
                IconURL = iconPath,
                IconPreset = iconPreset,
                PlatePreset = planePreset
            };

            parent.Add(newCustomButton);

            return newCustomButton;
        }

        /// <summary>
        /// Builds a vertical icon-only button with no text area, adds it to the parent and returns
        /// it.
        /// </summary>
        private CustomButton createIconButton(Layout parent, string type, string planePreset, string iconPreset, string name, int width, int height, string iconPath,
         float focusScale = 1.3f, float scale = 1.0f, int imageWidth = 8, int imageHeight = 8)
        {
            CustomButton newCustomButton = new CustomButton(type, CustomButton.Align.Vertical, imageWidth, imageHeight,
            0, 0, 0, focusScale, CustomButton.TextAlign.Mid, false)
            {
                Name = name,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(scale, 1, 1),
                Style = CustomButton.Styles.ICON,
                IconURL = iconPath,
                IconPreset = iconPreset,
                PlatePreset = planePreset
            };

            // eg. TF test found Red button should be use diff with last design,
            // that means this patch only used to RED button.
            // it should be use BtnCColorRed before, but for test passed, have to use too low level patch
            if (name != btn.BtnCColorBlue && name != btn.BtnCColorGreen && name != btn.BtnCColorRed && name != btn.BtnCColorYellow)
            {
                // Names that contain a colour word but are not one of the four standard colour
                // buttons get an empty plate image set; the match is case-sensitive.
                if (name.Contains("RED") || name.Contains("BLUE") || name.Contains("YELLOW") || name.Contains("GREEN"))
                {
                    newCustomButton.PlateImageSet = "";
                }
            }

            parent.Add(newCustomButton);

            return newCustomButton;
        }

        /// <summary>
        /// The button is always named BtnDone, whatever the XML name, because focus logic looks
        /// Done up by that name. It starts with the normal-colour label, and FocusText holds the
        /// focused variant.
        /// </summary>
        private CustomButton createDoneButton(Layout parent, string title, int width, int height, int text_width, int text_height, int text_size, float focusScale)
        {
            CommLogger.Error($"====>>>> {width}, {height}, {text_width}, {text_height}, {text_size}");

            CustomButton newCustomButton = new CustomButton("RoundRect", CustomButton.Align.Horizontal, 0, 0, text_width
            , text_height, text_size, focusScale, CustomButton.TextAlign.Mid, true)
            {
                Name = btn.BtnDone,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(1, 1, 1),
                Style = CustomButton.Styles.TEXT
            };

            newCustomButton.FocusText = "<color value='0xFF000000'>\uF009</color> <color value='0xFF000000'>" + title + "</color>";
            newCustomButton.NormalText = "<color value='0xFFFFFFFF'>\uF009</color> <color value='0xFFFFFFFF'>" + title + "</color>";
            newCustomButton.Text = newCustomButton.NormalText;

            parent.Add(newCustomButton);

            return newCustomButton;
        }

        /// <summary>
        /// The button is always named BtnCheckDone. Both text states use the same markup, so focus
        /// changes only the plate and not the label.
        /// </summary>
        private CustomButton createCheckDoneButton(Layout parent, string title, int width, int height, int text_width, int text_height, int text_size, float focusScale)
        {
            CustomButton newCustomButton = new CustomButton("Round", CustomButton.Align.Horizontal, 0, 0, text_width
            , text_height, text_size, focusScale, CustomButton.TextAlign.Mid, true)
            {
                Name = btn.BtnCheckDone,
                UnitSize = new UnitSize(width, height),
                UIPlateScale = new Vector3(1, 1, 1),
                Style = CustomButton.Styles.TEXT,
                PlatePreset = "CP_Plane200"
            };

            newCustomButton.FocusText = "<color value='0xFF18A7D0'>\uF009</color>";
            newCustomButton.NormalText = "<color value='0xFF18A7D0'>\uF009</color>";
            newCustomButton.Text = newCustomButton.NormalText;

            parent.Add(newCustomButton);

            return newCustomButton;
        }

        /// <summary>
        /// In portrait the divider width is a third of the XML width, using integer division: 4
        /// becomes 1, and 2 becomes 0.
        /// </summary>
        private LineInfo createLineRect(Layout parent, int width, int height)
        {
            if(!KeyPadCheck.IsLandScapeMode)
            {
                width = width / 3;
            }

            LineInfo newLayout = new LineInfo();

            newLayout.divider = new Divider("DividerV");
            newLayout.divider.UnitSize = new UnitSize(width, height);

            parent.Add(newLayout.divider);

            return newLayout;
        }

        /// <summary>
        /// An empty Layout sized in units, used only as a spacer beside a button.
        /// </summary>
        private Layout CreateBlankRect(Layout parent, int width, int height)
        {
            Layout newLayout = new Layout
            {
                UnitSize = new UnitSize(width, height)
            };

            Layout returnLayout = newLayout;

            parent.Add(returnLayout);

            return returnLayout;
        }

        /// <summary>
        /// A tap moves focus the same way a key does: the old button goes Out, the tapped button
        /// goes On, and the tooltip and raise follow. A key is then sent. On LFD products a tap on
        /// Done sends Enter, except on NumPin outside done_send_exit mode, and then raises the Done
        /// exit; other buttons send their own name. Other products always send Enter.
        /// </summary>
        private void OnDetected(object sender, TapGestureDetector.DetectedEventArgs e)
        {
            CommLogger.Error("OnDetected");

            CustomButton btn = e.View as CustomButton;
            if (null == btn)
            {
                CommLogger.Error("Detected e.View is null!");
                return;
            }

            CommLogger.Error(btn.Name + " click, Current Focus: " + curFocusBtn);

            updateFocusImg(curFocusBtn, false, curDir);
            EventMgr.Instance.OnFocusEvent(curFocusBtn, EventMgr.FocusState.Out);

            updateFocusImg(btn.Name, true, curDir);
            EventMgr.Instance.OnFocusEvent(btn.Name, EventMgr.FocusState.On);

            curFocusBtn = btn.Name;

            displayFocusTips();

            bottomLayout.RaiseToTop();

            if (TVProductCheck.IsSupportLFDProduct())
            {
                // Done is handled first because on LFD products it ends the pad instead of sending
                // its own name.
                if (btn.Name == ResourceDef.BtnDone)
                {
                    if ((ViewTypes.realPadType != ResourceDef.LayoutNumPin) || (EntryParameters.launch_mode == "done_send_exit"))
                    {
                        CommLogger.Error("Process Done key tap!");
                        KeyMap.Instance.SendKey(ResourceDef.BtnEnter, false);
                    }

                    // ADD: on click, save vconf to none livetv mode.
                    CheckApi.SetPadShowVconf(0);

                    EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_DONE_BTN);
                }
                else
                {
                    KeyMap.Instance.SendKey(btn.Name, false);
                }
            }
            else
            {
                KeyMap.Instance.SendKey(ResourceDef.BtnEnter, true);
            }
        }

        private void OnKeyEventHandler(object sender, Window.KeyEventArgs e)
        {
            // Key release matters only for Left and Right, where it may arm wrapping at an edge;
            // all navigation happens on key press.
            if (e.Key.State == Key.StateType.Up)
            {
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Up.");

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
                CommLogger.Error("Key: " + e.Key.KeyPressedName + " Down.");
                switch (e.Key.KeyPressedName)
                {
                    // Reports the focused button as pressed. For the action button the tooltip is
                    // rebuilt so it shows the current text.
                    case "Return":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnKeyPressedEvent(curFocusBtn);
                        if(curFocusBtn == btn.BtnAction)
                        {
                            removeFocusTips();
                            displayFocusTips();
                            bottomLayout.RaiseToTop();
                        }
                        EventMgr.Instance.OnToggleUpdateEventHandler();
                        break;

                    case "Left":
                        moveFocus(TypeDef.Move.Left);
                        break;

                    case "Right":
                        moveFocus(TypeDef.Move.Right);
                        break;

                    case "Up":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        moveFocus(TypeDef.Move.Up);
                        EventMgr.Instance.OnKeyPressedEvent("Up");
                        break;

                    case "Down":
                        // No sound and no Down report when Done has focus; the focus move still
                        // runs.
                        if (curFocusBtn != btn.BtnDone)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                            EventMgr.Instance.OnKeyPressedEvent("Down");
                        }

                        moveFocus(TypeDef.Move.Down);
                        break;

                    // Each of these keys ends the pad: the key is announced as the exit reason and
                    // saved in CheckApi.ExitByKeys.
                    case "XF86Exit":
                    case "XF86Back":
                    case "XF86Netflix":
                    case "XF86Amazon":
                    case "XF86WWW":
                    case "XF86Home":
                    case "XF86ChannelGuide":
                    case "XF86RaiseChannel":
                    case "XF86LowerChannel":
                    case "XF86KeyTVPlus":
                    case "XF86AndroidMenu":
                    case "XF86BTVoice":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        EventMgr.Instance.OnPlayExitEvent(e.Key.KeyPressedName);
                        CheckApi.ExitByKeys=e.Key.KeyPressedName;
                        // If the key is <Menu> and run it at AOTTV, should send a <Menu> key to system again for user press twice
                        if(TVProductCheck.IsAOTModel() && e.Key.KeyPressedName==ResourceDef.AndroidMenu)
                        {
                            KeyMap.Instance.SendKey(ResourceDef.AndroidMenu,false);
                        }

                        // AOSP browser does not require a key zapping pad.
                        if (!(CheckApi.CurrentFullAppId == "org.tizen.browser" && ViewTypes.realPadType == ResourceDef.LayoutNumPin))
                        {
                            // Stores pad state 2 for every exit key except in the browser with the
                            // NumPin layout.
                            CheckApi.SetPadShowVconf(2);
                        }

                        break;

                    case "XF86More":
                        FeedBack.PlaySound(e.Key.KeyPressedName);
                        // keep combine with airplay input box
                        if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL && !CheckApi.IsFilterInputBoxCreate)
                        {
                            // In the channel view without the filter input box, More only plays
                            // its sound.
                            break;
                        }
                        else
                        {
                            // New BJ design, force focus toggle button.
                            EventMgr.Instance.OnKeyPressedEvent(ResourceDef.BtnToggleColor);
                        }

                        break;

                    // digital key will extend zip input timeout timer.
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
                        // Digits only matter on the zip layout, where each one restarts the exit
                        // timer with ResourceDef.ExitSeconds.
                        if (ViewTypes.realPadType == ResourceDef.LayoutNumZip)
                        {
                            FeedBack.PlaySound(e.Key.KeyPressedName);
                            CommLogger.Error("Timer extend!!");
                            ExitTimer.Instance.OnStartTimer(ResourceDef.ExitSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Still returns the last name after killFocus, which only removes the highlight.
        /// </summary>
        public string CurrentFocusBtn
        {
            // will be return null if nothing be focused.
            get => curFocusBtn;
        }
    }
}
