/*
 * Builds a one-row, sixteen-column legend bar that pairs remote-key icons with their action
 * captions. Even columns hold 40x40 icons loaded from the app's resource directory, and each
 * following odd column holds the matching caption. Column widths are fractions of the parent's
 * width, so the bar scales with its parent.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.Applications;

namespace AppInfoViewer
{
    internal class HelpView : TableView
    {
        /// <summary>
        /// Resolved when each view is created, from the running application's resource directory.
        /// Image paths are formed by appending '/' and a file name.
        /// </summary>
        readonly string ResourcePath = Tizen.Applications.Application.Current.DirectoryInfo.Resource;

        /// <summary>
        /// Even indices are the 0.02-wide icon slots. Odd indices take the caption widths, from
        /// 0.05 for the short captions up to 0.2 for the longest one.
        /// </summary>
        public HelpView() : base (1, 16)
        {
            Position2D = new Position2D(0, 0);
            HeightResizePolicy = ResizePolicyType.Fixed;
            WidthResizePolicy = ResizePolicyType.SizeRelativeToParent;
            SetRelativeWidth(0, 0.02f);
            SetRelativeWidth(1, 0.05f);
            SetRelativeWidth(2, 0.02f);
            SetRelativeWidth(3, 0.145f);
            SetRelativeWidth(4, 0.02f);
            SetRelativeWidth(5, 0.2f);
            SetRelativeWidth(6, 0.02f);
            SetRelativeWidth(7, 0.05f);
            SetRelativeWidth(8, 0.02f);
            SetRelativeWidth(9, 0.08f);
            SetRelativeWidth(10, 0.02f);
            SetRelativeWidth(11, 0.06f);
            SetRelativeWidth(12, 0.02f);
            SetRelativeWidth(13, 0.08f);
            SetRelativeWidth(14, 0.02f);
            SetRelativeWidth(15, 0.18f);

            AddImage(ResourcePath + "/op_ic_a_red_f.png", 0);
            AddText(" TPK list", 1);
            AddImage(ResourcePath + "/op_ic_b_green_f.png", 2);
            AddText(" builtin downloadable list", 3);
            AddImage(ResourcePath + "/op_ic_c_yellow_f.png", 4);
            AddText(" downloadable UPGRADE CANDIDATE list", 5);
            AddImage(ResourcePath + "/op_ic_d_blue_f.png", 6);
            AddText(" WAS list", 7);
            AddImage(ResourcePath + "/op_ic_record_f.png", 8);
            AddText(" export logs", 9);
            AddImage(ResourcePath + "/op_icon_REW_n.png", 10);
            AddText(" page up", 11);
            AddImage(ResourcePath + "/op_icon_ff_n.png", 12);
            AddText(" page down", 13);
            AddImage(ResourcePath + "/op_icon_audiopause.png", 14);
            AddText(" download app", 15);
        }

        void AddImage(string resourceUrl, uint idx)
        {
            var image = new ImageView()
            {
                ResourceUrl = resourceUrl,
                Size2D = new Size2D(40, 40),
                CellVerticalAlignment = VerticalAlignmentType.Center
            };
            // Every child goes in row 0 at the given column, and the index must be below 16 to fit
            // the table built by the constructor.
            AddChild(image, new TableView.CellPosition(0, idx));
        }

        void AddText(string text,  uint idx)
        {
            var textLabel = new TextLabel()
            {
                PointSize = 20,
                SizeHeight = 40,
                VerticalAlignment = VerticalAlignment.Center,
                Text = text

            };
            // The shared info-mini font style is applied after construction, on top of the size
            // and alignment set in the initializer.
            Style.SetFontStyle(textLabel, FontStyle.R_BLACKTEXT_INFO_MINI);
            AddChild(textLabel, new TableView.CellPosition(0, idx));
        }
    }
}
