/*
 * Builds two small key-guide badges for the remote, each a background image with an icon and the
 * same localized hint text. ToggleGuideCircle stacks a circle icon above the text in a 38 by 44
 * box. ToggleGuideDesc places a remote-key icon beside the text in a 57 by 21 box. Callers pass an
 * image file name, which is resolved inside the CONTROL_UI images folder. OnDestory tears the
 * children down from the innermost out.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using VirtualRemoteTextResources;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// A vertical badge with an icon on top and a hint text below.
    /// </summary>
    internal class ToggleGuideCircle : Component
    {
        private Layout rootLayout = null;
        private ImageBox circleImageBox = null;
        private Layout descLayout = null;
        private TextBox descTextBox = null;

        public ToggleGuideCircle(string circleImage)
        {
            Create(circleImage);
        }

        private void Create(string circleImage)
        {
            // total size: 38 x 44
            UnitSize = new UnitSize(38, 44);
            // The vertical sizes add up exactly: 22 for the icon, plus a gap of 1, plus 21 for the
            // text area, gives 44.
            rootLayout = new Layout(LayoutTypes.VBox)
            {
                UnitSize = new UnitSize(38, 44),
            };

            rootLayout.BackgroundImage = ResourceDef.LocalResPath + @"images/CONTROL_UI/control_img_bg_keyguide_1.svg";
            rootLayout.LayoutParam.Align = Aligns.Center;
            rootLayout.LayoutParam.ItemGap = 1;
            Add(rootLayout);

            circleImageBox = new ImageBox()
            {
                UnitSize = new UnitSize(22, 22),
                ResourceUrl = ResourceDef.LocalResPath + @"images/CONTROL_UI/" + circleImage
            };
            rootLayout.Add(circleImageBox);

            descLayout = new Layout()
            {
                UnitSize = new UnitSize(38, 21),
            };
            // The End alignment places the 32 by 15 text at the end of its 38 by 21 area.
            descLayout.LayoutParam.Align = Aligns.End;
            rootLayout.Add(descLayout);
            descTextBox = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(32, 15),
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T24,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneFallback_400",
                Text = Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_CHANGE_TO_COLOR_PAD", Resources.Culture),
            };
            descLayout.Add(descTextBox);

            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// Destroys the text before its layout and both layouts before the root, so each view goes
        /// before its container.
        /// </summary>
        public void OnDestory()
        {
            DestroyUtility.DestroyView(ref descTextBox);
            DestroyUtility.DestroyView(ref descLayout);
            DestroyUtility.DestroyView(ref circleImageBox);
            DestroyUtility.DestroyView(ref rootLayout);
        }

    }

    /// <summary>
    /// A horizontal badge with a remote-key icon beside the same hint text.
    /// </summary>
    internal class ToggleGuideDesc : Component
    {
        private Layout rootLayout = null;
        private ImageBox remoteImageBox = null;
        private TextBox descTextBox = null;

        public ToggleGuideDesc(string remoteImage)
        {
            Create(remoteImage);
        }

        private void Create(string remoteImage)
        {
            // total size: 57 x 21
            UnitSize = new UnitSize(57, 21);
            // The width is split as 15 for the icon, plus a gap of 2, plus 34 for the text, which
            // is 51 of 57; the End alignment places the remaining 6 units.
            rootLayout = new Layout(LayoutTypes.HBox)
            {
                UnitSize = new UnitSize(57, 21),
            };
            rootLayout.BackgroundImage = ResourceDef.LocalResPath + @"images/CONTROL_UI/control_img_bg_keyguide_2.svg";

            rootLayout.LayoutParam.Align = Aligns.End;
            rootLayout.LayoutParam.ItemGap = 2;
            Add(rootLayout);

            remoteImageBox = new ImageBox()
            {
                UnitSize = new UnitSize(15, 15),
                ResourceUrl = ResourceDef.LocalResPath + @"images/CONTROL_UI/" + remoteImage
            };
            rootLayout.Add(remoteImageBox);

            descTextBox = new TextBox("C_TextBoxMultiLine_01")
            {
                UnitSize = new UnitSize(34, 15),
                HorizontalAlign = HorizontalAlignment.Begin,
                VerticalAlign = VerticalAlignment.Center,
                PointSize = Constant.T24,
                ThemeTextColorChip = "CC_Basic170",
                TextWeight = "QuavilorOneFallback_400",
                Text = Resources.ResourceManager.GetString("TV_SID_CONTROL_CBSEP_CHANGE_TO_COLOR_PAD", Resources.Culture),
            };
            rootLayout.Add(descTextBox);

            rootLayout.UpdateLayout();

        }

        /// <summary>
        /// Children are destroyed before the root layout that holds them.
        /// </summary>
        public void OnDestory()
        {
            DestroyUtility.DestroyView(ref descTextBox);
            DestroyUtility.DestroyView(ref remoteImageBox);
            DestroyUtility.DestroyView(ref rootLayout);
        }

    }

}
