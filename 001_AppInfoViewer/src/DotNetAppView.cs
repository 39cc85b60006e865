/*
 * Renders one DotNetApp as a fixed-size row of eleven single-line text labels, placed left to
 * right by adding up the widths in xOffset. The constructor stores the model and builds the labels
 * once. UpdateInfo later rewrites those same labels and swaps the stored model, so it relies on
 * them already existing. Focus turns the row white and starts auto-scroll on five labels whose
 * text is wider than their column. Losing focus clears the background and stops that scrolling.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace AppInfoViewer
{
    public class DotNetAppView : View
    {
        /// <summary>
        /// One width per label, in DrawInfo order. Each label starts at the sum of the widths
        /// before it; for example, RunTitle starts at 310+170=480.
        /// </summary>
        private static readonly int[] xOffset = {310, 170, 170, 150, 220, 120, 110, 80, 120, 110, 200};

        private TextLabel appID;
        private TextLabel Title;
        private TextLabel RunTitle;
        private TextLabel appVersion;
        private TextLabel infoLink;
        private TextLabel apiVersion;
        private TextLabel installState;
        private TextLabel installArea;
        private TextLabel appType;
        private TextLabel aotType;
        private TextLabel description;

        private ImageView divLine;

        public DotNetApp app;

        public DotNetAppView(DotNetApp app)
        {
            SetAttr(app);
            DrawInfo();
        }

        private void SetAttr(DotNetApp app)
        {
            this.app = app;
            Size2D = new Size2D(ComData.LISTITEM_W, ComData.LISTITEM_H);
            Position = new Position(0.0f, 0.0f, 0.0f);
            Focusable = true;
            FocusGained += ViewFocusGained;
            FocusLost += ViewFocusLost;
            // Anchored bottom-left and stretched to the parent's width, so it lies along the row's
            // bottom edge whatever the row width.
            divLine = new ImageView(ComData.ITEM_DIVLINE_IMAGE_PATH)
            {
                Size2D = new Size2D(1000,2),
                WidthResizePolicy = Tizen.NUI.ResizePolicyType.FillToParent,
                HeightResizePolicy = Tizen.NUI.ResizePolicyType.Fixed,
                PositionUsesPivotPoint = true,
                ParentOrigin = ParentOrigin.BottomLeft,
                PivotPoint = PivotPoint.BottomLeft,
                Name = "ItemDivider"
            };
        }

        private void DrawInfo()
        {
            int xBasePos = 0;
            int yPos = 9;
            // The first column is shifted right by 5 and narrowed by 5, so its right edge still
            // lines up at 310.
            appID = CreateInfoText(app.AppID, xOffset[0]-5, new Position2D(xBasePos + 5, yPos));
            xBasePos += xOffset[0];
            Title= CreateInfoText(app.Title, xOffset[1], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[1];
            RunTitle = CreateInfoText(app.RunTitle, xOffset[2], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[2];
            appVersion= CreateInfoText(GetAppVersion(app), xOffset[3], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[3];
            infoLink = CreateInfoText(app.InfoLinkVersion, xOffset[4], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[4];
            apiVersion = CreateInfoText(app.ApiVersion, xOffset[5], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[5];

            string installStateStr = app.InstallState.ToString();
            // The background-update mode is appended only for update candidates with a non-empty
            // mode. For example, state Installed with mode M shows 'Installed(M)'.
            if (app.IsUpdateCandidate && app.BgUpdateMode != "") {
                installStateStr += "("+ app.BgUpdateMode + ")";
            }
            installState= CreateInfoText(installStateStr, xOffset[6], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[6];

            installArea = CreateInfoText(app.InstallArea, xOffset[7], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[7];
            appType = CreateInfoText(app.AppType.ToString(), xOffset[8], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[8];
            aotType = CreateInfoText(app.AOTType.ToString(), xOffset[9], new Position2D(xBasePos, yPos));
            xBasePos += xOffset[9];
            // The first ten widths sum to 1560, so the description starts there and is trimmed by
            // 35 to a width of 165.
            description= CreateInfoText(app.Description, xOffset[10]-35, new Position2D(xBasePos, yPos));
        }

        /// <summary>
        /// Each label is added as a child right away, so creation order is also child order. The
        /// width is fixed and MultiLine is off, so long text does not wrap.
        /// </summary>
        private TextLabel CreateInfoText(string text, int width, Position2D position)
        {
            var txt = new TextLabel()
                {
                    PointSize = 20,
                    Text = text,
                    BackgroundColor = Color.Transparent,
                    TextColor = Color.Black,
                    SizeWidth = (float)width,
                    Position2D = position,
                    MultiLine = false,
                    LineSpacing = 0
                };
            Add(txt);
            return txt;
        }

        private string GetAppVersion(DotNetApp app)
        {
            // Appends the server version in parentheses when one is known. For example, '1.0.0'
            // with server '1.1.0@' gives '1.0.0 (1.1.0@)'; with a null server version it stays
            // '1.0.0'.
            return app.AppVersion + ((app.ServerVersion != null) ? " ("+ app.ServerVersion + ")": "");
        }

        public void ViewFocusGained(object sender, EventArgs e)
        {
            // A sender that is not a View is ignored and nothing changes.
            View itemView= sender as View;
            if (itemView == null) {
                return;
            }
            itemView.BackgroundColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            EnableScroll(appID);
            EnableScroll(appVersion);
            EnableScroll(Title);
            EnableScroll(installState);
            EnableScroll(description);
        }

        public void ViewFocusLost(object sender, EventArgs e)
        {
            View itemView= sender as View;
            if (itemView == null) {
                return;
            }
            itemView.BackgroundColor = Color.Transparent;
            DisableScroll(appID);
            DisableScroll(appVersion);
            DisableScroll(Title);
            DisableScroll(installState);
            DisableScroll(description);
        }

        private void EnableScroll(TextLabel text)
        {
            // Scrolls only when the label's fixed width is smaller than the text's natural width.
            // A loop count of 0 keeps it scrolling until it is disabled.
            if (text.SizeWidth < text.NaturalSize2D.Width) {
                text.EnableAutoScroll = true;
                text.AutoScrollLoopCount = 0;
            }
        }

        private void DisableScroll(TextLabel text)
        {
            // Uses the same width test as EnableScroll, so only labels that could have started
            // scrolling are stopped. Immediate mode stops them at once instead of finishing the
            // current loop.
            if (text.SizeWidth < text.NaturalSize2D.Width) {
                text.AutoScrollStopMode = AutoScrollStopMode.Immediate;
                text.EnableAutoScroll = false;
            }
        }

        /// <summary>
        /// Applies the same text formatting as DrawInfo but reuses the existing labels, so
        /// positions and widths stay as first laid out.
        /// </summary>
        public void UpdateInfo(DotNetApp newInfo)
        {
            if (newInfo == null) {
                Tizen.Log.Info(ComDef.LOG_TAG,"UpdateInfo - info is null");
                return;
            }
            appID.Text = newInfo.AppID;
            Title.Text = newInfo.Title;
            RunTitle.Text = newInfo.RunTitle;
            appVersion.Text = GetAppVersion(newInfo);
            infoLink.Text = newInfo.InfoLinkVersion;
            apiVersion.Text = newInfo.ApiVersion;

            string installStateStr = newInfo.InstallState.ToString();
            if (newInfo.IsUpdateCandidate && newInfo.BgUpdateMode != "") {
                installStateStr += "("+ newInfo.BgUpdateMode + ")";
            }
            installState.Text = installStateStr;

            // Red is used only when the final label text is exactly 'Installing' or
            // 'Uninstalling'. Any other text, including a state with a mode suffix, sets all
            // eleven labels to black.
            if ("Installing" == installState.Text || "Uninstalling" == installState.Text)
            {
                appID.TextColor = Color.Red;
                Title.TextColor = Color.Red;
                RunTitle.TextColor = Color.Red;
                appVersion.TextColor = Color.Red;
                infoLink.TextColor = Color.Red;
                apiVersion.TextColor = Color.Red;
                installState.TextColor = Color.Red;
                installArea.TextColor = Color.Red;
                appType.TextColor = Color.Red;
                aotType.TextColor = Color.Red;
                description.TextColor = Color.Red;
            }
            else
            {
                appID.TextColor = Color.Black;
                Title.TextColor = Color.Black;
                RunTitle.TextColor = Color.Black;
                appVersion.TextColor = Color.Black;
                infoLink.TextColor = Color.Black;
                apiVersion.TextColor = Color.Black;
                installState.TextColor = Color.Black;
                installArea.TextColor = Color.Black;
                appType.TextColor = Color.Black;
                aotType.TextColor = Color.Black;
                description.TextColor = Color.Black;
            }
            installArea.Text = newInfo.InstallArea;
            appType.Text = newInfo.AppType;
            aotType.Text = newInfo.AOTType.ToString();
            description.Text = newInfo.Description;
            // Storing the new model keeps the public app field matched to what the row now shows.
            app = newInfo;
        }
    }
}
