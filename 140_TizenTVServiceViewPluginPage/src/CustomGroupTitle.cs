using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// CustomGroupTitle 
    /// 2019. 07. 18 #.1.2 banner item title font 수정
    /// </summary>
    /// <seealso cref="Tizen.TV.FLUX.Component.Component" />
    public class CustomGroupTitle : Component
    {
        /// <summary>
        /// The root layout
        /// </summary>
        private Layout rootLayout;
        /// <summary>
        /// The main text
        /// </summary>
        private TextBox mainText;
        /// <summary>
        /// The sub text
        /// </summary>
        private TextBox subText;
        /// <summary>
        /// The title show attribute
        /// </summary>
        private string titleShowAttribute = null;

        /// <summary>
        /// The layer focus getter
        /// </summary>
        private CustomGroupTitle.DelegateLayerFocus getLayerFocus = null;

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomGroupTitle" /> class.
        /// </summary>
        /// <param name="usingSubText">if set to <c>true</c> [using sub text].</param>
        /// <param name="titleShowAttribute">The title show attribute.</param>
        public CustomGroupTitle( CustomGroupTitle.DelegateLayerFocus getLayerFocus, bool usingSubText, string titleShowAttribute = "AlwaysOn")
        {
            // The attribute is compared with "UnfocusedOnly" on focus changes; any other value,
            // including the default "AlwaysOn", leaves the main title visible.
            this.titleShowAttribute = titleShowAttribute;
            // The getter may be null; in that case OnFocusGained treats the layer as focused and
            // shows the subtitle.
            this.getLayerFocus = getLayerFocus;
            rootLayout = new Layout(LayoutTypes.Linear);
            rootLayout.LayoutParam.ItemGap = 0;
            rootLayout.LayoutParam.Align = Aligns.VerticalCenter;
            rootLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.AsChild;
            rootLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.AsChild;
            this.Add(rootLayout);

            // title
            mainText = new TextBox("C_TextBoxSingleLine_01")
            {
                UnitSizeHeight = 6,
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T28,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneUI_500",
                OverflowOption = 3
            };
            mainText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
            rootLayout.Add(mainText);
            if (usingSubText)
            {
                // subtitle
                subText = new TextBox("C_TextBoxSingleLine_01")
                {
                    UnitSizeHeight = 4,
                    HorizontalAlign = HorizontalAlignment.Begin,
                    VerticalAlign = VerticalAlignment.Center,
                    PointSize = Constant.T20,
                    ThemeTextColorChip = "CC_Basic140",
                    TextWeight = "QuavilorOneUI_400",
                    OverflowOption = 3
                };
                subText.LayoutParam.HeightResizePolicy = ResizePolicyTypes.Fixed;
                rootLayout.Add(subText);
            }
            // When a subtitle exists it starts hidden and appears only while the title has focus;
            // subText is null when usingSubText is false.
            subText?.Hide();
            // This sets the component's size from the root layout once both text boxes are in
            // place.
            UpdateLayout();
        }

        /// <summary>
        /// Updates the text.
        /// 2019. 09. 16 #.1.2 TVSPEC-9278 fix portrait mode banner ui
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="subtitle">The subtitle.</param>
        /// <param name="styleData">The style data.</param>
        public void UpdateText(string title, string subtitle, LayerViewStyleData styleData)
        {
            // Text is assigned only when it differs, which avoids needless relayout of the text
            // box.
            if (mainText.Text != title)
            {
                mainText.Text = title;
            }
            if (subText != null)
            {
                if (subText.Text != subtitle)
                {
                    subText.Text = subtitle;
                }
                // The point size and height come from the style each time, so a switch between
                // portrait and landscape reaches already-created titles.
                subText.PointSize = styleData.SubtitleData.PointSize;
                subText.UnitSizeHeight = styleData.SubtitleData.Height;
            }
            mainText.PointSize = styleData.TitleData.PointSize;
            mainText.UnitSizeHeight = styleData.TitleData.Height;
            // The size is worked out again, since the text heights above may have changed.
            this.UpdateLayout();
        }

        /// <summary>
        /// Called when [destroy].
        /// </summary>
        public void OnDestroy()
        {
            // The delegate is dropped first, so a focus event arriving during teardown cannot call
            // into the owning layer.
            getLayerFocus = null;
            EraseUtil.DisposeAndErase<Layout>(ref rootLayout);
            EraseUtil.DisposeAndErase<TextBox>(ref mainText);
            EraseUtil.DisposeAndErase<TextBox>(ref subText);
        }

        /// <summary>
        /// Updates the layout.
        /// 2019. 08. 31 #.1.2 TVSPEC-9847 New movie stills add title
        /// </summary>
        public override void UpdateLayout()
        {
            rootLayout.UpdateLayout();
            // The component takes its unit size from the measured root layout; rootLayout must be
            // laid out first or the old size would be copied.
            this.UnitSizeWidth = rootLayout.UnitSizeWidth;
            this.UnitSizeHeight = rootLayout.UnitSizeHeight;
        }

        /// <summary>
        /// Ons the focus gained.
        /// </summary>
        public override void OnFocusGained()
        {
            // A missing getter counts as true. A false result leaves the subtitle hidden and the
            // main title shown, even while focused.
            var canShowSubText = getLayerFocus?.Invoke() ?? true; // getLayerFocus가 있으면 getter를 사용하고 없으면 default로 true사용
            if (canShowSubText)
            {
                // In "UnfocusedOnly" mode the main title is swapped for the subtitle while
                // focused; OnFocusLost shows it again.
                if (titleShowAttribute == "UnfocusedOnly")
                {
                    mainText.Hide();
                }
                subText?.Show();
                subText?.SetFocus();
            }
            this.UpdateLayout();
        }

        /// <summary>
        /// Ons the focus lost.
        /// </summary>
        public override void OnFocusLost()
        {
            // This reverses OnFocusGained: the main title returns and the subtitle hides, whatever
            // the layer-focus getter said.
            if (titleShowAttribute == "UnfocusedOnly")
            {
                mainText.Show();
            }
            subText?.Hide();
            subText?.KillFocus();
            this.UpdateLayout();
        }

        /// <summary>
        /// Gets the main text.
        /// </summary>
        /// <value>
        /// The main text.
        /// </value>
        public TextBox MainText
        {
            get
            {
                return mainText;
            }
        }

        /// <summary>
        /// Gets the sub text.
        /// </summary>
        /// <value>
        /// The sub text.
        /// </value>
        public TextBox SubText
        {
            get
            {
                return subText;
            }
        }

        /// <summary>
        /// This returns whether the owning layer currently has focus; it decides if the subtitle
        /// may appear.
        /// </summary>
        public delegate bool DelegateLayerFocus();
    }
}
