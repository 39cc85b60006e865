/*
 * Shows an account message on a home card: a multi-line title inside a padded box on a rounded
 * card, with a second text hung below the card's bottom edge. Create builds the view tree and then
 * calls UpdateView, and Update calls UpdateView again. UpdateView reads the entity's UI JSON into
 * the title, the display text and two background image paths, then picks the image for the current
 * UI direction and resizes everything when the orientation has changed. The direction-changed
 * handler picks the image again, and Destroy unhooks that handler before disposing the parts.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Box = Tizen.TV.FLUX.Component.Layout;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// This ViewPlugin is used to display AccountMessage in dumbTV. 
    /// @Required Item : focused_bg_icon, title
    /// <hr/>
    /// </summary>
    /// \~korean
    /// <summary>
    /// 이 ViewPlugin은 dumbTV의 AccountMessage를 표시하기 위해 사용됩니다.
    /// @Required Item : focused_bg_icon, title
    /// <br />
    /// </summary>
    internal class VPLauncherAccountMessageView : VPViewBase
    {
        // ViewPlugin Class ID
        public static readonly string CLASS_ID = "AccountMessage";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display AccountMessage in dumbTV. \n@Required Item : focused_bg_icon, title";

        /// <summary>
        /// Main Layout Part
        /// </summary>
        protected RoundedCard roundCard = null;
        /// <summary>
        /// Holds the title, pushed in from the card's left edge by leftPadding and centered
        /// vertically.
        /// </summary>
        protected Box bgLayout = null;
        protected TextBox title = null;
        protected TextBox displayText = null;
        /// <summary>
        /// Local image paths resolved in UpdateView; UpdatePlaneImageResourceURL shows the first
        /// for left-to-right layouts and the RTL one otherwise.
        /// </summary>
        protected string focusedBgIcon = null;
        protected string focusedBgIcon_RTL = null;

        /// <summary>
        /// displayTextLayout contains position information required to overlay displayText and positon relative to PivotPoint and ParentOrigin
        /// </summary>
        protected Layout displayTextLayout = null;
        /// <summary>
        /// Orientation last applied by UpdateSize. It starts false, which matches the landscape
        /// sizes set in Create, so UpdateSize changes nothing until PortraitMode first reports
        /// true.
        /// </summary>
        private bool currentPortraitMode = false;
        /// <summary>
        /// Each landscape size has a portrait partner below it, and UpdateSize picks one of each
        /// pair.
        /// </summary>
        private readonly UnitSize unfocusedSize = new UnitSize(131, 13);
        private readonly UnitSize unfocusedSize_portrait = new UnitSize(80, 8);
        private readonly UnitSize titleSize = new UnitSize(70, 8);
        private readonly UnitSize titleSize_portrait = new UnitSize(44, 8);

        private readonly UnitSize displayTitleSize = new UnitSize(127, 6);
        private readonly UnitSize displayTitleSize_portrait = new UnitSize(78, 6);
        /// <summary>
        /// Left padding of bgLayout in units, so the title starts 58 units from the card edge in
        /// landscape and 35 in portrait.
        /// </summary>
        private readonly int leftPadding = 58;
        private readonly int leftPadding_portrait = 35;
        public VPLauncherAccountMessageView(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId) { FSLogger.DebugC(""); }

        /// <summary>
        /// Create ViewPlugin
        /// </summary>
        /// \~korean
        /// <summary>
        /// ViewPlugin을 생성
        /// </summary>
        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2",ClassID,InstanceID);
            base.Create(myView, entity);

            myView.UnitSize = unfocusedSize;
            FocusLine = FocusLineEffect.None;

            // The card fills the view, and its plane image is the background chosen from
            // focusedBgIcon or focusedBgIcon_RTL.
            roundCard = new RoundedCard("HomeRoundedViewPreset", true, 1) // card size(131,13)
            {

                LayoutParam =
                {
                    WidthResizePolicy = ResizePolicyTypes.FillParent,
                    HeightResizePolicy = ResizePolicyTypes.FillParent
                }
            };
            roundCard.InputEnabler["Touch"] = false;
            roundCard.InputEnabler["Tap"] = false;
            roundCard.UnitSize = unfocusedSize;
            // Lets the background flip when the layout direction changes; Destroy removes this
            // subscription.
            roundCard.UIDirectionChangedEvent += UIDirectionChangedEvent;

            myView.Add(roundCard);
            bgLayout = new Box(LayoutTypes.Normal)
            {
                UnitSize = unfocusedSize,
                LayoutParam =
                {
                    Padding = {Left = leftPadding},
                    WidthResizePolicy = ResizePolicyTypes.FillParent,
                    HeightResizePolicy = ResizePolicyTypes.FillParent,
                    Align = Aligns.VCenter
                }
            };
            roundCard.Add(bgLayout);

            title = new TextBox("C_TextBoxMultiLine_01")
            {
                Name = "title",
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Begin,
                ThemeTextColorChip = "CC_Basic1100",
                PointSize = Constant.T20,
                UnitSize = titleSize,
                TextWeight = "QuavilorOneUI_600"
            };

            bgLayout.Add(title);
            title.InputEnabler["Touch"] = false;
            title.InputEnabler["Tap"] = false;

            // With pivot TopCenter placed at the parent's BottomCenter, the layout's top edge sits
            // on the card's bottom edge, so displayText shows just below the card with 1 unit of
            // top padding.
            displayTextLayout = new Layout(LayoutTypes.Relative)
            {
                PivotPoint=Tizen.NUI.PivotPoint.TopCenter,
                ParentOrigin = Tizen.NUI.ParentOrigin.BottomCenter,
                PositionUsesPivotPoint =true
            };
            displayTextLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Custom;
            displayTextLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.Custom;
            displayTextLayout.LayoutParam.Align = Aligns.Bottom;
            displayTextLayout.LayoutParam.Padding.Top = 1;
            displayTextLayout.UpdateLayout();
            roundCard.Attach(displayTextLayout);

            displayText = new TextBox("C_TextBoxMultiLine_01"){
                Name = "displayText",
                HorizontalAlign = Tizen.NUI.HorizontalAlignment.Center,
                VerticalAlign = Tizen.NUI.VerticalAlignment.Top,
                ThemeTextColorChip = "CC_Basic180",
                PointSize = Constant.T12,
                UnitSize = titleSize,
                TextWeight = "QuavilorOneUI_400"
            };
            // Replaces the titleSize set in the initializer with displayTitleSize, which is 127
            // units wide, just under the card's 131.
            displayText.UnitSize = displayTitleSize;
            displayTextLayout.Add(displayText);
            displayText.InputEnabler["Touch"] = false;
            displayText.InputEnabler["Tap"] = false;
            // Layouts are refreshed innermost first, ending with the card.
            displayText.UpdateLayout();
            displayTextLayout.UpdateLayout();
            title.UpdateLayout();
            bgLayout.UpdateLayout();
            roundCard.UpdateLayout();
            

            // Fills in the content from the entity so the card shows data before any Update call.
            UpdateView(entity);
        }
        /// <summary>
        /// Only the background image depends on direction, so that is all this handler refreshes.
        /// </summary>
        private void UIDirectionChangedEvent(object sender, FluxView.DirectionChangedEventArgs e)
        {
            FSLogger.InfoC("UIDirectionChangedEvent");
            UpdatePlaneImageResourceURL();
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
            return new VPLauncherAccountMessageView(parent, CLASS_ID, instanceId);
        }

        /// <summary>
        /// Applies the portrait or landscape sizes to the view, card, box and both texts, but only
        /// when the orientation differs from the one last applied.
        /// </summary>
        private void UpdateSize()
        {
            // Example: the first call in portrait finds false != true, so the view and card become
            // 80x8, the padding 35, displayText 78x6, and the title 44x8 at T16. Back in landscape
            // they return to 131x13, 58, 127x6 and 70x8 at T20.
            if (currentPortraitMode != PortraitMode)
            {
                currentPortraitMode = PortraitMode;
                var size = (currentPortraitMode
                    ? unfocusedSize_portrait
                    : unfocusedSize);
                MyFluxView.UnitSize = size;
                roundCard.UnitSize = size;
                bgLayout.UnitSize = size;
                bgLayout.LayoutParam.Padding.Left = currentPortraitMode ? leftPadding_portrait : leftPadding;
                displayText.UnitSize = currentPortraitMode ? displayTitleSize_portrait : displayTitleSize;
                title.UnitSize = currentPortraitMode ? titleSize_portrait : titleSize;
                title.PointSize = currentPortraitMode ? Constant.T16 : Constant.T20;
                // The layouts are refreshed so the new sizes and padding take effect.
                displayTextLayout.UpdateLayout();
                bgLayout.UpdateLayout();
                roundCard.UpdateLayout();
            }
        }


        private void UpdatePlaneImageResourceURL()
        {
            // Returns early when there is no card, for example when the handler runs before Create
            // has built it.
            if (roundCard == null)
            {
                return;
            }
            // Only LTR picks focusedBgIcon; any other direction uses the RTL path, which
            // UpdateView makes equal to focusedBgIcon when no RTL icon is given.
            var resourceURL =
                SystemProperty.Instance.UIDirection == UIDirection.LTR ?
                focusedBgIcon : focusedBgIcon_RTL;

            // The URL is reassigned only when the path actually changes.
            if (roundCard.PlaneImageResourceURL != resourceURL)
            {
                roundCard.PlaneImageResourceURL = resourceURL;
            }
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
            base.OnFocused(notifyEvent);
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
            // The UI JSON is parsed fresh on every call; all fields below are read from this
            // object.
            JObject jObject = JObject.Parse(entity?.CurrentElement?.UIJson);
            string nonfocused;
            // Resolves the JSON icon names to local paths through the resource manager and stores
            // the focused one in focusedBgIcon for the card background.
            rmInstance.GetLocalPath(entity, jObject["focused_bg_icon"]?.ToString(), jObject["unfocused_bg_icon"]?.ToString(), out focusedBgIcon, out nonfocused);

            title.Text = jObject["title"]?.ToString();
            // The optional "extension" object maps onto AccountLauncherExtension; missing keys
            // leave its properties null.
            var extObj = jObject["extension"]?.ToObject<AccountLauncherExtension>();
            // A blank or missing RTL icon falls back to the focused icon, so right-to-left layouts
            // still get a background.
            if (!string.IsNullOrWhiteSpace(extObj?.rtl_focused_bg_icon))
            {
                rmInstance.GetLocalPath(entity, extObj?.rtl_focused_bg_icon, out focusedBgIcon_RTL);
            }
            else
            {
                focusedBgIcon_RTL = focusedBgIcon;
            }

            // A missing display text becomes an empty string, which clears any text left from an
            // earlier update.
            displayText.Text = extObj?.displayText ?? "";
            // Both paths are resolved by this point, so the image can be chosen for the current
            // direction before sizes are checked.
            UpdatePlaneImageResourceURL();

            UpdateSize();

            roundCard.UpdateLayout();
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
            // The base class is destroyed first. The direction handler is then removed so it
            // cannot run against a card that is about to be disposed.
            base.Destroy();

            if (roundCard != null)
            {
                roundCard.UIDirectionChangedEvent -= UIDirectionChangedEvent;
            }


            // The card is disposed first, followed by its child box, the texts and the attached
            // layout.
            EraseUtil.DisposeAndErase(ref roundCard);
            EraseUtil.DisposeAndErase(ref bgLayout);
            EraseUtil.DisposeAndErase(ref title);
            EraseUtil.DisposeAndErase(ref displayText);
            EraseUtil.DisposeAndErase(ref displayTextLayout);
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

        /// <summary>
        /// Shape of the "extension" JSON object; the property names follow the JSON keys so
        /// ToObject can fill them.
        /// </summary>
        internal class AccountLauncherExtension
        {
            public string displayText { get; set; }
            public string rtl_focused_bg_icon { get; set; }
        }
    }
}
