using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Box = Tizen.TV.FLUX.Component.Layout;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display AdsLauncher in home.
    /// @Required Item : focused_icon. Unfosuced_icon
    /// @Extension : isLock, dim 
    /// <hr/>
    /// </summary>
    /// \~korean
    /// <summary>
    /// 이 ViewPlugin은 home의 AdsLauncher을 표시하기 위해 사용됩니다.
    /// @Required Item : focused_icon. Unfosuced_icon
    /// @Extension : isLock, dim 
    /// <br />
    /// </summary>
    internal class VPLauncherADView : VPLauncherContentView
    {
        // ViewPlugin Class ID
        public static readonly string CLASS_ID = "AdsLauncher";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display AdsLauncher in home.\n@Required Item : focused_icon. Unfosuced_icon\n@Extension : isLock, dim ";

        /// <summary>
        /// Main Layout Part
        /// </summary>
        private Box titleLayout = null;
        private TextBox title = null;

        public VPLauncherADView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId){FSLogger.DebugC("");}

        /// <summary>
        /// Create ViewPlugin
        /// </summary>
        /// \~korean
        /// <summary>
        /// ViewPlugin을 생성
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            base.Create(myView, entity);

            // Hangs below the card in the same way as the account caption: top-centre pivot on the
            // card's bottom centre.
            titleLayout = new Box(LayoutTypes.Relative)
            {
                PivotPoint = Tizen.NUI.PivotPoint.TopCenter,
                ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter,
                PositionUsesPivotPoint = true
            };
            titleLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Custom;
            titleLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Custom;
            titleLayout.LayoutParam.Align = Aligns.RightBottom;
            titleLayout.LayoutParam.Padding.Right = 1;
            titleLayout.UpdateLayout();
            roundCard.Attach(titleLayout);
            // Width 20 is provisional; UpdateView later sets it to the card's width.
            title = new TextBox("C_TextBoxSingleLine_01"){
                UnitSize = new UnitSize(20,3),
                TextWeight = "QuavilorOneUI_600",
                PointSize = 12,
                ThemeTextColorChip = "CC_Basic170",
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Center,
            };
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;
            titleLayout.Add(title);

            UpdateView(entity);
        }

        /// <summary>
        /// Create an instance of ViewPlugin
        /// </summary>
        /// \~korean
        /// <summary>
        /// ViewPlugin의 인스턴스를 생성한다.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", instanceId, CLASS_ID);
            return new VPLauncherADView(parent, CLASS_ID, instanceId);
        }

        public override void Update(Entity entity)
        {
            base.Update(entity);
            UpdateView(entity);
        }

        /// <summary>
        /// Update when it is focused
        /// </summary>
        /// \~korean
        /// <summary>
        /// focused 일 때 update실행, override해서 focused에 따른 동작 적용가능
        /// </summary>
        public override void OnFocused(bool notifyEvent = true)
        {
            // The caption shows only while unfocused, so it is hidden on focus after the base
            // class handles focus.
            base.OnFocused(notifyEvent);(titleLayout).Hide();
        }

        /// <summary>
        /// Update when it is unfocused
        /// </summary>
        /// \~korean
        /// <summary>
        /// unfocused 일 때 update실행, override해서 unfocused에 따른 동작 적용가능
        /// </summary>
        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            base.OnUnfocused(selected, notifyEvent);
            titleLayout.Show();
        }

        /// <summary>
        /// Destroy Viewplugin. Please delete the underlying View. (Ex - animation.Dispose(), actor.Unparent(), actor.Dispose();
        /// </summary>
        /// \~korean
        /// <summary>
        /// Viewplugin을 소멸. 하단의 View도 모두 지워주어야 함. (Ex - animation.Dispose(), actor.Unparent(), actor.Dispose();
        /// </summary>
        public override void Destroy()
        {
            // Disposes its own caption parts before the base class tears down the card they are
            // attached to.
            EraseUtil.DisposeAndEraseComponent(ref title);
            EraseUtil.DisposeAndEraseLayout(ref titleLayout);
            base.Destroy();
        }

        /// <summary>
        /// Update screen  when parent Layout provides event (when something changes needs the update of drawing)
        /// </summary>
        /// \~korean
        /// <summary>
        /// 렌더링 갱신이 필요한 작업 이후에 호출되는 함수로 최종적으로 반영한다.
        /// </summary>
        private void UpdateView(Entity entity)
        {
            UIData uiData = GetUIData(entity);
            HomeExtension extension = GetHomeExtension(uiData);

            // An empty or whitespace caption hides the layout, but the Focused check below shows
            // it again when unfocused, so an empty caption box can still appear.
            if (!string.IsNullOrWhiteSpace(extension?.displayText))
            {
                title.Text = extension.displayText;
                title.UpdateLayout();
            }
            else
            {
                title.Text = string.Empty;
                titleLayout.Hide();
            }

            // Brings visibility in line with the current focus after a data update, since updates
            // can arrive in either state.
            if (Focused)
            {
                titleLayout.Hide();
            }
            else
            {
                titleLayout.Show();
            }
            // Keeps the caption exactly as wide as the card, relaying out only when the width
            // changes.
            if (title.UnitSizeWidth!=viewSize.Width)
            {
                title.UnitSizeWidth = viewSize.Width;
                titleLayout.UpdateLayout();
            }
        }
        /// <summary>
        /// Doxygen Doc
        /// </summary>
        /// \~korean
        /// <summary>
        /// Doxygen Doc
        /// </summary>
        public override string Doxygen()
        {
            return DOXYGEN;
        }
    }
}
