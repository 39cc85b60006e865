/*
 * Tracks which button of the current layout has focus, by name, and moves that focus left or right
 * through LayoutInfomation.Instance.ButtonList. Each move picks a neighbour with getLeftButton or
 * getRightButton, skipping one divider entry. It then turns the old button's focus visuals off and
 * the new one's on through updateFocusImg, and reports both changes to EventMgr. CurrentFocus is
 * the shared state these steps read and update, and loopFocusFlag lets a single move wrap from one
 * end to the other. SetFocusBtn chooses the starting focus, either a remembered one or the layout
 * default.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class Focus
    {
        /// <summary>
        /// icon 버튼 업데이트 루틴
        /// <para> Focus Update </para>
        /// </summary>
        protected void updateIconButton(string name, bool isFocusOn, string iconPath, string iconPath1)
        {
            // Names are resolved through the name map (isOrigname false), so callers pass the key
            // name, not the name the ButtonInfo is stored under.
            ButtonInfo bi = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(name, false);
            if (bi == null)
            {
                CommLogger.Error("Error Button Info!!");
                return;
            }
            CustomButton btn = (CustomButton)bi.btnObj;
            if (btn == null)
            {
                CommLogger.Error("Null object set!!");
                return;
            }
            // Only the three image button types swap IconURL, to iconPath when unfocused and
            // iconPath1 when focused; every button still gets UpdateLayout.
            if (bi.type == ResourceDef.BtnTypeImgChg || bi.type == ResourceDef.BtnTypeImgTitle || bi.type == ResourceDef.BtnTypeImgCHTitle)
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
        /// 버튼 업데이트 루틴
        /// <para> Focus Update </para>
        /// </summary>
        private void updateFocusImg(string name, bool isFocusOn)
        {
            ButtonInfo bi = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(name, false);
            if (bi == null)
            {
                CommLogger.Error("Error Button Info!!");
                return;
            }
            CustomButton btn = null;
            btn = (CustomButton)bi.btnObj;
            // A missing control only skips OnSetFocus here; updateIconButton then logs the null
            // and returns.
            if (btn != null)
            {
                btn.OnSetFocus(btn, isFocusOn);
            }
            updateIconButton(name, isFocusOn, bi.Image, bi.FocImage);
        }

        /// <summary>
        /// 포커스 초기화 루틴
        /// <para> 초기화 포커스 Set </para>
        /// </summary>
        private void SetFocus(string button)
        {
            if (null == button)
            {
                CommLogger.Error("Null button !!");
                return;
            }

            ButtonInfo bi = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(button, false);
            // An unknown name falls back to DefaultFocus, which gets the focus visuals and becomes
            // CurrentFocus; if that also has no info, nothing changes.
            if (bi == null)
            {
                bi = LayoutInfomation.Instance.ButtonDictionary.GetBtnInfo(LayoutInfomation.Instance.DefaultFocus, false);
                if (bi == null)
                {
                    CommLogger.Error("Check Focus Error!!");
                    return;
                }
                updateFocusImg(LayoutInfomation.Instance.DefaultFocus, true);
                EventMgr.Instance.OnFocusEvent(button, EventMgr.FocusState.On);
                CurrentFocus = LayoutInfomation.Instance.DefaultFocus;
                return;
            }

            updateFocusImg(button, true);
            EventMgr.Instance.OnFocusEvent(button, EventMgr.FocusState.On);
            CurrentFocus = button;

        }

        public string CurrentFocus { get; set; } = "";

        /// <summary>
        /// When true, the next left or right move past an end wraps to the other end; MoveFocus
        /// clears it after each move.
        /// </summary>
        private bool loopFocusFlag = false;

        /// <summary>
        /// 좌측 버튼 리턴
        /// <para> 좌측 포커스 </para>
        /// </summary>
        private string getLeftButton(string name)
        {
            // A leading divider is rejected because the clamp to index 0 below would otherwise
            // select it.
            if (LayoutInfomation.Instance.ButtonList == null || LayoutInfomation.Instance.ButtonList.Count == 0 || LayoutInfomation.Instance.ButtonList[0] == ResourceDef.Divider)
            {
                CommLogger.Error("Error button list!!");
                return null;
            }

            int iIndex = LayoutInfomation.Instance.ButtonList.IndexOf(name);
            // A name not in the list gives IndexOf -1, so iNext is -2 and is treated like leaving
            // the first button.
            int iNext = iIndex - 1;
            // Example with [A, Divider, B]: from B at index 2, index 1 is the divider, so iNext
            // drops to 0 and A is returned.
            if (iNext >= 0)
            {
                if (LayoutInfomation.Instance.ButtonList[iNext] == ResourceDef.Divider)
                {
                    iNext -= 1;
                }
            }

            // Moving left from the first button: with loopFocusFlag set, the last entry is chosen;
            // otherwise index 0 is kept, so the same name comes back and focus stays where it is.
            if (iNext < 0)
            {
                if (loopFocusFlag)
                    iNext = LayoutInfomation.Instance.ButtonList.Count - 1;
                else
                    iNext = 0;
            }

            string btnname = LayoutInfomation.Instance.ButtonList[iNext];
            if (string.IsNullOrEmpty(btnname))
            {
                CommLogger.Error("Error Name " + btnname + "!!");
                return null;
            }

            return btnname;
        }

        /// <summary>
        /// 우측 버튼 리턴
        /// <para> 우측 포커스 </para>
        /// </summary>
        private string getRightButton(string name)
        {
            if (LayoutInfomation.Instance.ButtonList == null || LayoutInfomation.Instance.ButtonList.Count == 0)
            {
                CommLogger.Error("Error button list!!");
                return null;
            }

            // A trailing divider is rejected, which keeps the one-step divider skip below inside
            // the list.
            if (LayoutInfomation.Instance.ButtonList.Count > 0 &&
                LayoutInfomation.Instance.ButtonList[LayoutInfomation.Instance.ButtonList.Count - 1] == ResourceDef.Divider)
            {
                CommLogger.Error("Error button list!!");
                return null;
            }

            // An unknown name gives IndexOf -1, so iNext is 0 and the move goes to the first
            // button, or to index 1 when the first entry is a divider.
            int iIndex = LayoutInfomation.Instance.ButtonList.IndexOf(name);
            int iNext = iIndex + 1;
            if (iNext >= 0 && iNext < LayoutInfomation.Instance.ButtonList.Count)
            {
                if (LayoutInfomation.Instance.ButtonList[iNext] == ResourceDef.Divider)
                {
                    iNext += 1;
                }
            }

            // iNext reaches Count only from the last button. Example with [A, Divider, B]: from B
            // at index 2, iNext is 3, so it wraps to A at 0 with loopFocusFlag set, or stays on B
            // otherwise.
            if (iNext == LayoutInfomation.Instance.ButtonList.Count)
            {
                if (loopFocusFlag)
                    iNext = 0;
                else
                    iNext = LayoutInfomation.Instance.ButtonList.Count - 1;
            }

            string btnname = LayoutInfomation.Instance.ButtonList[iNext];
            if (string.IsNullOrEmpty(btnname))
            {
                CommLogger.Error("Error Name " + btnname + "!!");
                return null;
            }

            return btnname;
        }

        private void updateLeftFocus()
        {
            // The target is found before anything changes, so a null result leaves the current
            // focus untouched.
            string lname = getLeftButton(CurrentFocus);
            if (lname == null) return;
            updateFocusImg(CurrentFocus, false);
            EventMgr.Instance.OnFocusEvent(CurrentFocus, EventMgr.FocusState.Out);
            updateFocusImg(lname, true);
            EventMgr.Instance.OnFocusEvent(lname, EventMgr.FocusState.On);
            // CurrentFocus is updated last because the off and Out steps above still need the old
            // name.
            CurrentFocus = lname;
        }

        private void updateRightFocus()
        {
            // Mirrors updateLeftFocus in the other direction, with the same order: off, Out, on,
            // On, then CurrentFocus.
            string lname = getRightButton(CurrentFocus);
            if (lname == null) return;
            updateFocusImg(CurrentFocus, false);
            EventMgr.Instance.OnFocusEvent(CurrentFocus, EventMgr.FocusState.Out);
            updateFocusImg(lname, true);
            EventMgr.Instance.OnFocusEvent(lname, EventMgr.FocusState.On);
            CurrentFocus = lname;
        }

        /// <summary>
        /// 포커스 변경 이벤트 
        /// <para> Direction </para>
        /// </summary>
        protected void MoveFocus(TypeDef.Move mv)
        {
            if (TypeDef.Move.Left == mv)
            {
                updateLeftFocus();
                EventMgr.Instance.OnToggleUpdateEventHandler();
            }
            else if (TypeDef.Move.Right == mv)
            {
                updateRightFocus();
                EventMgr.Instance.OnToggleUpdateEventHandler();
            }
            else
            {
                CommLogger.Error("Direction error!!");
                return;
            }

            // Clearing the flag here limits wrapping to this single move, so SetLoopFocus must run
            // before MoveFocus for a wrap to happen. An invalid direction returns early and leaves
            // the flag as it was.
            ResetLoopFocus();
        }

        /// <summary>
        /// 루프 포커스 설정
        /// <para> 첫, 마지막 버튼 이면 on </para>
        /// </summary>
        protected void SetLoopFocus()
        {
            // This only turns the flag on; a call away from the ends leaves the flag as it was.
            if (CurrentFocus == LayoutInfomation.Instance.FirstBtn || CurrentFocus == LayoutInfomation.Instance.LastBtn)
            {
                loopFocusFlag = true;
            }
        }

        /// <summary>
        /// 루프 포커스 Off
        /// <para> 루프 포커스 Off </para>
        /// </summary>
        protected void ResetLoopFocus()
        {
            if (loopFocusFlag)
            {
                loopFocusFlag = false;
            }
        }

        /// <summary>
        /// 이전 포커스 set
        /// <para> DefaultFocus </para>
        /// <para> LastFocus </para>
        /// </summary>
        public void SetFocusBtn()
        {
            CommLogger.Error("SetFocsuBtn");
            // The remembered focus is looked up under a key derived from the current view type.
            string key1 = CheckApi.GetFileType(ViewTypes.viewType);
            if (KeyMemory.GetMemory(in key1, out string layoutnm, out string focus))
            {
                CommLogger.Error(layoutnm + ", " + focus);
                // The stored focus is reused only when it belongs to the pad layout now in use and
                // that layout is not LayoutNumPin; in all other cases focus goes to DefaultFocus.
                if (layoutnm != null && layoutnm != ResourceDef.LayoutNumPin && ViewTypes.realPadType != null && layoutnm == ViewTypes.realPadType)
                {
                    if (focus != null)
                    {
                        SetFocus(focus);
                        return;
                    }
                }
            }
            CommLogger.Error("SetFocsuBtn");
            SetFocus(LayoutInfomation.Instance.DefaultFocus);
        }
    }
}
