/*
 * Builds and maintains the child views of one notification banner inside a root layout supplied by
 * the caller, choosing a set of widgets by the notification's banner type. Create sets BannerType
 * first. A per-type builder then fills a text section, an optional rich or image section, a
 * progress section and a button section, and appends those sections to RootLayout in display
 * order. Update either rebuilds everything when the type changes, or patches the existing widgets
 * in place and reports whether a relayout is needed. Widgets are created lazily, and each is held
 * in a property that ClearAll disposes and sets back to null, so the null checks throughout decide
 * between creating and updating. Key, execute and focus events on the buttons become ButtonClick,
 * which carries the button's index, and ButtonFocused, which carries its text.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

using Com.Quavilor.TV.NotificationApp.Models;
using Com.Quavilor.TV.NotificationApp.UI.Components;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    /// <summary>
    /// Holds every widget of the current banner. Dispose releases the root as well, so after
    /// Dispose the instance has no RootLayout left to build into.
    /// </summary>
    public class BannerContent : IDisposable
    {
        /// <summary>
        /// Type whose widgets are currently built. It is Undefined before the first Create and
        /// again after ClearAll. Update compares it with the incoming notification to choose
        /// between a full rebuild and an in-place update.
        /// </summary>
        public BannerViewType BannerType
        {
            get;
            private set;
        } = BannerViewType.Undefined;

        /// <summary>
        /// Section containers that the Create*Layout helpers make on demand and that the per-type
        /// builders append to RootLayout. ClearAll disposes them and sets them back to null;
        /// buttonLayout is handled the same way by ClearButtons.
        /// </summary>
        public Layout richLayout;
        public Layout textLayout;
        public Layout imageOnlyDesLayout;
        public Layout pinTextLayout;
        public Layout progressLayout;
        public Layout buttonLayout;

        /// <summary>
        /// Container passed to the constructor. Banner sections are appended to it in display
        /// order, and Dispose also disposes it, so the caller hands over ownership.
        /// </summary>
        public Layout RootLayout
        {
            get;
            set;
        }

        public ImageBox Thumbnail
        {
            get;
            set;
        }
        public FrameImageBox FrameImage
        {
            get;
            set;
        }

        public TextBox TitleText
        {
            get;
            set;
        }

        public TextBox DescriptionText
        {
            get;
            set;
        }

        public TextBox PinText
        {
            get;
            set;
        }

        public TextBox Timestamp
        {
            get;
            set;
        }

        public ProgressBarStack ProgressBar
        {
            get;
            set;
        }

        public TextBox ProgressSubText
        {
            get;
            set;
        }

        public ButtonBasicText[] Buttons
        {
            get;
            set;
        }

        public event Action<int> ButtonClick;
        public event Action<string> ButtonFocused;

        /// <summary>
        /// A null layout is rejected here, so every later access to RootLayout can assume it is
        /// set.
        /// </summary>
        public BannerContent(Layout bgFlexVLayout)
        {
            RootLayout = bgFlexVLayout ?? throw new ArgumentNullException("argument is null");
        }

        /// <summary>
        /// Buttons and content are released first, then the root itself. ClearAll calls
        /// ClearButtons again, and that second call returns at once because Buttons is already
        /// null.
        /// </summary>
        public void Dispose()
        {
            ClearButtons();
            ClearAll();
            RootLayout?.UnparentAndDispose();
            RootLayout = null;
        }

        /// <summary>
        /// Returns -1 when there are no buttons; a ButtonNum of zero leaves an empty array and also
        /// gives -1. Otherwise it returns the index of the first button that has focus, or 0 when
        /// none has.
        /// </summary>
        public int FocusedOrDefaultButtonIndex
        {
            get
            {
                if (Buttons == null || Buttons.Length == 0)
                    return -1;

                for (int i = 0; i < Buttons.Length; i++)
                {
                    if (Buttons[i].HasFocus())
                    {
                        return i;
                    }
                }
                return 0;   //default
            }
        }

        public RichVideo Video
        {
            get;
            set;
        }

        /// <summary>
        /// Null input is ignored. Existing children are cleared first, so repeated calls do not
        /// stack sections on top of each other.
        /// </summary>
        public void Create(NotificationInfo notification)
        {
            if (notification == null)
            {
                return;
            }

            if (RootLayout.ChildCount != 0)
            {
                ClearAll();
            }

            // Must be set before the builders run. CreateTextLayout and CreateButtonLayout read
            // BannerType to pick the ImageOnly alignment, and CreateThumbnail and CreateVideo only
            // proceed for Rich.
            BannerType = notification.BannerType;
            switch (notification.BannerType)
            {
                case BannerViewType.Progress:
                    CreateProgressContents(notification);
                    break;
                case BannerViewType.Rich:
                    CreateRichContents(notification);
                    break;
                case BannerViewType.ImageOnly:
                    CreateImageOnlyContents(notification);
                    break;
                case BannerViewType.Basic:
                // Undefined and any other type not listed fall back to the basic text-and-buttons
                // build.
                default:
                    CreateBasicContents(notification);
                    break;
            }

            // Markup is decided by the sending app and applied to title and description alike.
            // Every builder creates both text boxes, so neither is null at this point.
            TitleText.EnableMarkup = IsMarkupText(notification.AppID);
            DescriptionText.EnableMarkup = TitleText.EnableMarkup;
        }

        /// <summary>
        /// updateLayoutNeeded becomes true only when the type changed or the title or description
        /// text changed. Progress, thumbnail, button and timestamp updates never set it.
        /// </summary>
        public void Update(NotificationInfo notification, out bool updateLayoutNeeded)
        {
            updateLayoutNeeded = false;

            if (notification == null)
            {
                NotiLogger.Info("notification is null");
                return;
            }

            if (notification.BannerType != BannerType)
            {
                // No type's initial build includes a timestamp. Whether one existed is therefore
                // captured before ClearAll disposes it, and it is recreated after the rebuild.
                bool hasTimestamp = (Timestamp != null);

                ClearAll();
                Create(notification);

                if (hasTimestamp)
                {
                    CreateTimestamp(notification.CreateTime);
                }
                updateLayoutNeeded = true;
                return;
            }

            // Each in-place refresh runs only for widgets the current type actually built; an
            // absent ProgressBar or Thumbnail means there is nothing to refresh.
            if (ProgressBar != null)
            {
                NotiLogger.Info("updateProgress");
                UpdateProgressBar(notification);
            }

            if (Thumbnail != null)
            {
                UpdateThumbnail(notification.ThumbnailPath);
            }

            // A null text box is routed to the Update method, which creates it. A text equal to
            // the one already shown is skipped and does not request a relayout.
            if (TitleText == null || TitleText.Text != notification.TitleText)
            {
                UpdateTitleText(notification.TitleText);
                updateLayoutNeeded = true;
            }

            if (DescriptionText == null || DescriptionText.Text != notification.DescriptionText)
            {
                UpdateDescriptionText(notification.DescriptionText);
                updateLayoutNeeded = true;
            }

            // Buttons are reconciled on every update: the same count only relabels them, while a
            // different count rebuilds them.
            UpdateButton(notification);

            if (Timestamp != null)
            {
                UpdateTimestamp(notification.CreateTime);
            }
        }

        /// <summary>
        /// Disposes every content widget and section layout and sets each field to null, so later
        /// Create and Update calls start from scratch. Buttons and their layout go first, through
        /// ClearButtons.
        /// </summary>
        public void ClearAll()
        {
            ClearButtons();

            //basic content
            if (TitleText != null)
            {
                TitleText.UnparentAndDispose();
                TitleText = null;
            }

            if (DescriptionText != null)
            {
                DescriptionText.UnparentAndDispose();
                DescriptionText = null;
            }

            if (FrameImage != null)
            {
                // The frame animation is stopped before its view is disposed.
                FrameImage.Stop();
                FrameImage.UnparentAndDispose();
                FrameImage = null;
            }

            //rich content
            if (Thumbnail != null)
            {
                Thumbnail.UnparentAndDispose();
                Thumbnail = null;
            }

            if (Video != null)
            {
                Video.UnparentAndDispose();
                Video = null;
            }

            //progress contents
            if (ProgressBar != null)
            {
                ProgressBar.UnparentAndDispose();
                ProgressBar = null;
            }

            if (ProgressSubText != null)
            {
                ProgressSubText.UnparentAndDispose();
                ProgressSubText = null;
            }

            if (PinText != null)
            {
                PinText.UnparentAndDispose();
                PinText = null;
            }

            if (Timestamp != null)
            {
                Timestamp.UnparentAndDispose();
                Timestamp = null;
            }

            if (richLayout != null)
            {
                richLayout.UnparentAndDispose();
                richLayout = null;
            }

            if (imageOnlyDesLayout != null)
            {
                imageOnlyDesLayout.UnparentAndDispose();
                imageOnlyDesLayout = null;
            }

            if (textLayout != null)
            {
                textLayout.UnparentAndDispose();
                textLayout = null;
            }

            if (progressLayout != null)
            {
                progressLayout.UnparentAndDispose();
                progressLayout = null;
            }
            // With the type reset, the next Update takes the rebuild path unless the
            // notification's own type is Undefined.
            BannerType = BannerViewType.Undefined;
        }

        /// <summary>
        /// Adds a video to the rich section and starts it. It does nothing when there is no video
        /// info or the banner is not Rich, which is why Create sets BannerType before calling the
        /// builders.
        /// </summary>
        public void CreateVideo(NotificationInfo notification)
        {
            if (notification == null || notification.VideoInfo == null)
            {
                return;
            }
            if (BannerType != BannerViewType.Rich)
            {
                NotiLogger.Warn("trying to create a thumbnail on " + BannerType.ToString());
                return;
            }

            if (richLayout == null)
            {
                CreateRichLayout();
            }

            Video = new RichVideo(notification.VideoInfo, false)
            {
                Name = "video"
            };
            Video.ThumbnailUrl = notification.ThumbnailPath;
            // The 44x25 unit size matches the rich thumbnail, so the video and the thumbnail
            // occupy the same slot.
            Video.UnitSize = new UnitSize(44, 25);
            richLayout.Add(Video);
            richLayout.UpdateLayout();
            Video.Start();
        }

        /// <summary>
        /// Works only for Rich banners and only with a path that contains a non-whitespace
        /// character. Otherwise nothing is created and richLayout may stay null, which
        /// CreateRichContents checks before adding it.
        /// </summary>
        public void CreateThumbnail(string imagePath)
        {
            if (BannerType != BannerViewType.Rich)
            {
                NotiLogger.Warn("trying to create a thumbnail on " + BannerType.ToString());
                return;
            }
            if (string.IsNullOrEmpty(imagePath) || string.IsNullOrWhiteSpace(imagePath))
            {
                NotiLogger.Warn("Invalid url");
                return;
            }

            if (richLayout == null)
            {
                CreateRichLayout();
            }

            Thumbnail = new ImageBox
            {
                Name = "thumbnail",
                UnitSize = new UnitSize(44, 25),
                ResourceUrl = imagePath,
                ScaleType = ImageBox.ScaleTypes.Crop
            };
            richLayout.Add(Thumbnail);
        }

        /// <summary>
        /// Builds the image section of an ImageOnly banner. Any earlier frame image or thumbnail is
        /// disposed first, so a second call replaces the picture instead of adding another.
        /// </summary>
        public void CreateFrameImage(NotificationInfo.ImageOnlyInfo imageOnlyInfo)
        {
            if (richLayout == null)
            {
                CreateRichLayout();
                // Centering is applied only when the layout is created here; a richLayout that
                // already exists keeps its alignment.
                richLayout.LayoutParam.Align = Aligns.Center;
            }

            if (FrameImage != null)
            {
                FrameImage.UnparentAndDispose();
                FrameImage = null;
            }

            if (Thumbnail != null)
            {
                Thumbnail.UnparentAndDispose();
                Thumbnail = null;
            }

            // A frame image comes from an explicit file list when both folder and files are given,
            // and from a JSON file otherwise. With neither, an ArgumentNullException is thrown
            // before anything is added to the layout.
            if (imageOnlyInfo.IsFrameImage)
            {
                if (imageOnlyInfo.ArrayFolder != null && imageOnlyInfo.ArrayFiles != null)
                {
                    string[] tempArry = new string[imageOnlyInfo.ArrayFiles.Length];
                    for (int i = 0; i < tempArry.Length; i++)
                    {
                        // Paths are joined by plain concatenation with no separator inserted. For
                        // example, folder "img/" and file "f1.png" give "img/f1.png", so the
                        // folder string has to end with its own separator.
                        tempArry[i] = imageOnlyInfo.ArrayFolder + imageOnlyInfo.ArrayFiles[i];
                    }

                    // The animation is only created here; it starts when ProcessContentPostShow
                    // calls Play.
                    FrameImage = new FrameImageBox
                    {
                        Name = "thumbnail",
                        ImageArray = tempArry,
                        UnitSize = new UnitSize(44, 18),
                        ScaleType = FrameImageBox.ScaleTypes.Crop,
                        LiteAnimationOff = false
                    };
                }
                else if (imageOnlyInfo.JsonUrl != null)
                {
                    FrameImage = new FrameImageBox
                    {
                        Name = "thumbnail",
                        JsonFilePath = imageOnlyInfo.JsonUrl,
                        UnitSize = new UnitSize(44, 18),
                        ScaleType = FrameImageBox.ScaleTypes.Crop,
                        LiteAnimationOff = false
                    };
                }
                else
                {
                    throw new ArgumentNullException("wrong frameimage set : all null !");
                }

                richLayout.Add(FrameImage);
            }
            else
            {
                // A still image uses the same 44x18 unit slot as the animated one, which is
                // shorter than the 25-unit rich thumbnail.
                Thumbnail = new ImageBox
                {
                    Name = "thumbnail",
                    UnitSize = new UnitSize(44, 18),
                    ResourceUrl = imageOnlyInfo.Url,
                    ScaleType = ImageBox.ScaleTypes.Crop
                };

                richLayout.Add(Thumbnail);
            }
        }

        /// <summary>
        /// Only the first branch creates anything. The later branches assume Thumbnail exists,
        /// which holds when Update calls this method because Update checks Thumbnail first.
        /// </summary>
        public void UpdateThumbnail(string imagePath)
        {
            // Add Thumbnail if Thumbnail doesn't exist.
            if (BannerType == BannerViewType.Rich && Thumbnail == null)
            {
                CreateThumbnail(imagePath);
                return;
            }

            // Hide Thumbnail if URL is empty
            if (string.IsNullOrEmpty(imagePath))
            {
                // An empty path clears the image and hides the whole rich section. A non-empty
                // path sets the image and shows the section again if it was hidden.
                Thumbnail.ResourceUrl = imagePath;
                if ((richLayout != null) && richLayout.Visibility)
                {
                    richLayout.Hide();
                }
            }
            else
            {
                Thumbnail.ResourceUrl = imagePath;
                if ((richLayout != null) && !richLayout.Visibility)
                {
                    richLayout.Show();
                }
            }
        }

        /// <summary>
        /// Creates the title box at most once, then hands text and visibility to UpdateTitleText.
        /// The box is assigned before that call, so UpdateTitleText takes its non-null branch and
        /// the two methods do not recurse further.
        /// </summary>
        public void CreateTitleText(string title)
        {
            if (textLayout == null)
            {
                CreateTextLayout();
            }

            if (TitleText == null)
            {
                // Multi-line, 44x5 units, with a heavier weight than the description box (600
                // against 400).
                TitleText = new TextBox("C_TextBoxMultiLine_01")
                {
                    Name = "Title",
                    UnitSize = new UnitSize(44, 5),
                    PointSize = Constant.T24,
                    OverflowOption = 3,
                    ThemeTextColorPreset = "CP_Info1100",
                    TextWeight = "QuavilorOneUI_600",
                    VerticalAlign = VerticalAlignment.Center
                };
                textLayout.Add(TitleText);
            }
            UpdateTitleText(title);
        }

        public void UpdateTitleText(string title)
        {
            if (TitleText == null)
            {
                // A missing box is created through CreateTitleText, which calls back here exactly
                // once.
                CreateTitleText(title);
            }
            else
            {
                // A null, empty or whitespace-only title hides the box but is still assigned as
                // its text. A later non-blank title then both shows the box and replaces the text.
                if (string.IsNullOrEmpty(title) || string.IsNullOrWhiteSpace(title))
                {
                    TitleText.Hide();
                }
                else if (!TitleText.Visibility)
                {
                    TitleText.Show();
                }

                TitleText.Text = title;
            }
        }

        /// <summary>
        /// Unlike the title, the description has no hide logic: an empty description leaves an
        /// empty but visible box.
        /// </summary>
        public void CreateDescriptionText(string description)
        {
            if (textLayout == null)
            {
                CreateTextLayout();
            }

            if (DescriptionText == null)
            {
                DescriptionText = new TextBox("C_TextBoxMultiLine_01")
                {
                    Name = "Description",
                    UnitSize = new UnitSize(44, 5),
                    PointSize = Constant.T24,
                    OverflowOption = 3,
                    ThemeTextColorPreset = "CP_Info1100",
                    TextWeight = "QuavilorOneUI_400",
                    VerticalAlign = VerticalAlignment.Center,
                };
                textLayout.Add(DescriptionText);
            }
            DescriptionText.Text = description;
        }

        /// <summary>
        /// In the ImageOnly variant, the description goes into its own centered layout, which
        /// CreateImageOnlyContents places below the image instead of inside textLayout. If
        /// DescriptionText already exists, only its text is replaced and it stays where it is.
        /// </summary>
        public void CreateImageOnlyDescriptionText(string description)
        {
            if (imageOnlyDesLayout == null)
            {
                imageOnlyDesLayout = new Layout(LayoutTypes.Flex);
                imageOnlyDesLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
                imageOnlyDesLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNatural;
                imageOnlyDesLayout.LayoutParam.Padding.Bottom = 2;
                imageOnlyDesLayout.LayoutParam.ItemGap = 0;
                imageOnlyDesLayout.LayoutParam.Align = Aligns.Center;
            }

            if (DescriptionText == null)
            {
                DescriptionText = new TextBox("C_TextBoxMultiLine_01")
                {
                    Name = "Description",
                    UnitSize = new UnitSize(44, 5),
                    PointSize = Constant.T24,
                    OverflowOption = 3,
                    ThemeTextColorPreset = "CP_Info1100",
                    TextWeight = "QuavilorOneUI_400",
                    VerticalAlign = VerticalAlignment.Center,
                };

                imageOnlyDesLayout.Add(DescriptionText);
            }

            DescriptionText.Text = description;

        }

        /// <summary>
        /// Works for both placements because it only touches the existing box; when a box has to be
        /// created, it always goes to textLayout.
        /// </summary>
        public void UpdateDescriptionText(string description)
        {
            if (DescriptionText == null)
            {
                CreateDescriptionText(description);
            }
            else
            {
                DescriptionText.Text = description;
            }
        }

        /// <summary>
        /// Null or whitespace-only text creates nothing. The pin box is single-line, centered and
        /// much larger (T48 in a 44x9 slot), and it follows whatever text boxes textLayout already
        /// holds.
        /// </summary>
        public void CreatePinText(string text)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                if (textLayout == null)
                {
                    CreateTextLayout();
                }

                if (PinText == null)
                {
                    PinText = new TextBox("C_TextBoxSingleLine_01")
                    {
                        Name = "pinText",
                        UnitSize = new UnitSize(44, 9),
                        PointSize = Constant.T48,
                        OverflowOption = 2,
                        ThemeTextColorPreset = "CP_Point3100",
                        TextWeight = "QuavilorOneUI_600",
                        HorizontalAlign = HorizontalAlignment.Center,
                        VerticalAlign = VerticalAlignment.Center,
                    };
                    textLayout.Add(PinText);
                }

                PinText.Text = text;
            }
        }

        /// <summary>
        /// Create and Update form the same create-once-then-update pair as the title methods, so
        /// each call creates the box at most once.
        /// </summary>
        public void CreateTimestamp(long ticks)
        {
            if (textLayout == null)
            {
                CreateTextLayout();
            }

            if (Timestamp == null)
            {
                Timestamp = new TextBox("C_TextBoxSingleLine_01")
                {
                    Name = "Timestamp",
                    UnitSize = new UnitSize(44, 5),
                    PointSize = Constant.T24,
                    OverflowOption = 3,
                    ThemeTextColorPreset = "CP_Point3100",
                    TextWeight = "QuavilorOneUI_600",
                };
                textLayout.Add(Timestamp);
            }
            UpdateTimestamp(ticks);
        }

        public void UpdateTimestamp(long ticks)
        {
            if (Timestamp == null)
            {
                CreateTimestamp(ticks);
            }
            else
            {
                // GetTimestampString supplies the text. An empty result hides the box, and any
                // other result shows it.
                Timestamp.Text = Style.GetTimestampString(ticks);
                if(Timestamp.Text == string.Empty)
                {
                    Timestamp.Hide();
                }
                else
                {
                    Timestamp.Show();
                }
            }
        }

        /// <summary>
        /// Builds the bar and its caption once each inside progressLayout, then fills both from the
        /// notification.
        /// </summary>
        public void CreateProgressBar(NotificationInfo notification)
        {
            if (progressLayout == null)
            {
                CreateProgressLayout();
            }

            if (ProgressBar == null)
            {
                // MinValue stays at 0, while MaxValue and CurrentValue are copied from the
                // notification on every update.
                ProgressBar = new ProgressBarStack("C_ProgressBarStack_01")
                {
                    UnitSize = new UnitSize(44, 1),
                    MinValue = 0
                };
                progressLayout.Add(ProgressBar);
            }

            if (ProgressSubText == null)
            {
                ProgressSubText = new TextBox("C_TextBoxSingleLine_01")
                {
                    UnitSize = new UnitSize(44, 4),
                    PointSize = Constant.T20,
                    ThemeTextColorPreset = "CP_Info1100",
                    TextWeight = "QuavilorOneUI_400",
                    VerticalAlign = VerticalAlignment.Center,
                    HorizontalAlign = HorizontalAlignment.End,
                };
                progressLayout.Add(ProgressSubText);
            }
            UpdateProgressBar(notification);
        }

        public void UpdateProgressBar(NotificationInfo notification)
        {
            // Both widgets are required; without them the method logs and changes nothing. The
            // caption that follows depends on ItemValueType.
            if (ProgressBar == null || ProgressSubText == null)
            {
                NotiLogger.Warn("Progress or text null!");
                return;
            }
            ProgressBar.MaxValue = notification.MaxProgressValue;
            ProgressBar.CurrentValue = notification.CurrentProgressValue;
            if (notification.ItemValueType == NotificationInfo.ItemValueTypeEnum.Percent)
            {
                // Percent shows the raw values read back from the bar. For example, current 30 and
                // max 100 give "30/100"; no percentage is computed.
                ProgressSubText.Text = string.Format("{0}/{1}", ProgressBar.CurrentValue, ProgressBar.MaxValue);
            }
            else if (notification.ItemValueType == NotificationInfo.ItemValueTypeEnum.Time)
            {
                // Time shows the notification's preformatted string, or empty text when it is
                // null. Any other value type leaves the caption unchanged.
                ProgressSubText.Text = notification.ProgressTime ?? "";
            }

            ProgressBar.UpdateLayout();
        }

        /// <summary>
        /// The order of the RootLayout.Add calls sets the vertical order: text section, then
        /// buttons. Pin text, when present, joins textLayout after the description.
        /// </summary>
        void CreateBasicContents(NotificationInfo notification)
        {
            CreateTitleText(notification.TitleText);
            CreateDescriptionText(notification.DescriptionText);
            if (notification.HasPinInfo)
            {
                CreatePinText(notification.PinText);
            }

            CreateButton(notification);
            RootLayout.Add(textLayout);
            RootLayout.Add(buttonLayout);
        }

        internal void UpdateLayout()
        {
            RootLayout.UpdateLayout();
        }

        /// <summary>
        /// Video notifications fall back in two ways. When the device cannot play video, the whole
        /// banner is built as Basic and the method returns, while BannerType stays Rich. When a
        /// view named "NotiCenterHome" exists, a thumbnail is shown instead of the video.
        /// </summary>
        void CreateRichContents(NotificationInfo notification)
        {
            if (notification.IsVideoNotification)
            {
                if (!SystemConfig.IsVideoPlayable)
                {
                    NotiLogger.Error("Video is not supported by spec!");
                    CreateBasicContents(notification);
                    return;
                }

                if (ViewManager.Instance.GetView("NotiCenterHome") != null)
                {
                    NotiLogger.Info("Video can not be provided in case of NotiCenter state");
                    CreateThumbnail(notification.ThumbnailPath);
                }
                else
                {
                    NotiLogger.Error("Video is playing in Landscape Mode");
                    CreateVideo(notification);
                }
            }
            else
            {
                CreateThumbnail(notification.ThumbnailPath);
            }

            CreateTitleText(notification.TitleText);
            CreateDescriptionText(notification.DescriptionText);
            CreateButton(notification);

            // richLayout stays null when neither a thumbnail nor a video was created, for example
            // with a blank path or missing video info, so the section is added only when it
            // exists.
            if (this.richLayout != null)
            {
                RootLayout.Add(richLayout);
            }
            RootLayout.Add(textLayout);
            RootLayout.Add(buttonLayout);
        }

        /// <summary>
        /// Progress banners stack the text section, then the progress bar with its caption, then
        /// the buttons.
        /// </summary>
        void CreateProgressContents(NotificationInfo notification)
        {
            CreateTitleText(notification.TitleText);
            CreateDescriptionText(notification.DescriptionText);
            CreateProgressBar(notification);
            CreateButton(notification);

            RootLayout.Add(textLayout);
            RootLayout.Add(progressLayout);
            RootLayout.Add(buttonLayout);
        }

        /// <summary>
        /// The title sits in a top-aligned textLayout, followed by the centered image section, the
        /// separate description section and the buttons. These alignments rely on BannerType
        /// already being ImageOnly when each layout is created.
        /// </summary>
        void CreateImageOnlyContents(NotificationInfo notification)
        {
            CreateTitleText(notification.TitleText);
            CreateFrameImage(notification.GetImageOnlyInfo);
            CreateImageOnlyDescriptionText(notification.DescriptionText);
            CreateButton(notification);

            RootLayout.Add(textLayout);
            RootLayout.Add(richLayout);
            RootLayout.Add(imageOnlyDesLayout);
            RootLayout.Add(buttonLayout);
        }

        /// <summary>
        /// The array is sized from ButtonNum only when it is null, and each slot then gets a new
        /// button wired to the three handlers. Callers clear old buttons first, through ClearAll or
        /// ClearButtons, so no earlier button is left behind in the array.
        /// </summary>
        void CreateButton(NotificationInfo notification)
        {
            if (buttonLayout == null)
            {
                CreateButtonLayout();
            }

            if (Buttons == null)
            {
                Buttons = new ButtonBasicText[notification.ButtonNum];
            }

            for (int i = 0; i < notification.ButtonNum; i++)
            {
                Buttons[i] = new ButtonBasicText("C_ButtonBasicText_01")
                {
                    Focusable = true,
                    Text = notification.GetButtonText(i),
                    UnitSize = new UnitSize(44, 9),
                    MaximumUnitSize = new UnitSize(44, 9)
                };
                Buttons[i].LayoutParam.Priority = 4;
                Buttons[i].KeyEvent += OnButtonClicked;
                Buttons[i].Execute += OnButtonExecute;
                Buttons[i].FocusGained += OnButtonFocused;
                buttonLayout.Add(Buttons[i]);
            }
        }

        /// <summary>
        /// Reconciles buttons while the type stays the same. An equal count relabels the existing
        /// buttons in place, keeping their objects and handlers.
        /// </summary>
        void UpdateButton(NotificationInfo notification)
        {
            if (Buttons == null)
            {
                CreateButton(notification);
            }
            else if (Buttons.Length != notification.ButtonNum) //recreate
            {
                // A changed count rebuilds all buttons, and the new buttonLayout is appended last
                // to RootLayout, after the other sections.
                ClearButtons();
                CreateButton(notification);
                RootLayout.Add(buttonLayout);
            }
            else
            {
                for (int i = 0; i < notification.ButtonNum; i++)
                {
                    Buttons[i].Text = notification.GetButtonText(i);
                }
            }
        }

        /// <summary>
        /// Flex section that takes the parent's width and its content's natural height. Callers set
        /// alignment themselves where they need it.
        /// </summary>
        void CreateRichLayout()
        {
            richLayout = new Layout(LayoutTypes.Flex)
            {
                Name = "richLayout"
            };
            richLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            richLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNatural;
            richLayout.LayoutParam.Padding.Bottom = 2;
            richLayout.LayoutParam.ItemGap = 0;
        }

        /// <summary>
        /// Uses the same sizing as the rich section. For ImageOnly it is top-aligned, which works
        /// only because BannerType is set before the layout is first created.
        /// </summary>
        void CreateTextLayout()
        {
            textLayout = new Layout(LayoutTypes.Flex)
            {
                Name = "textLayout"
            };
            textLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            textLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNatural;
            textLayout.LayoutParam.Padding.Bottom = 2;
            textLayout.LayoutParam.ItemGap = 0;

            if (BannerType == BannerViewType.ImageOnly)
            {
                textLayout.LayoutParam.Align = Aligns.Top;
            }
        }

        /// <summary>
        /// Uses a bottom padding of 1 and a gap of 1 between the bar and its caption.
        /// </summary>
        void CreateProgressLayout()
        {
            progressLayout = new Layout(LayoutTypes.Flex);
            progressLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            progressLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNatural;
            progressLayout.LayoutParam.Padding.Bottom = 1;
            progressLayout.LayoutParam.ItemGap = 1;
        }

        /// <summary>
        /// Buttons are centered only for ImageOnly banners, with a gap of 1 between buttons.
        /// </summary>
        void CreateButtonLayout()
        {
            buttonLayout = new Layout(LayoutTypes.Flex)
            {
                Name = "buttonLayout"
            };
            buttonLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.FillToParent;
            buttonLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.UseNatural;

            if (BannerType == BannerViewType.ImageOnly)
            {
                buttonLayout.LayoutParam.Align = Aligns.Center;
            }
            buttonLayout.LayoutParam.ItemGap = 1;
        }

        /// <summary>
        /// Handlers are detached before each button is disposed, so a disposed button no longer
        /// reaches ButtonClick or ButtonFocused through them. The button layout is disposed too, so
        /// CreateButton has to build a fresh one.
        /// </summary>
        void ClearButtons()
        {
            //clean up old buttons
            if (Buttons == null)
            {
                return;
            }

            for (int i = 0; i < Buttons.Length; i++)
            {
                Buttons[i].KeyEvent -= OnButtonClicked;
                Buttons[i].Execute -= OnButtonExecute;
                Buttons[i].FocusGained -= OnButtonFocused;
                Buttons[i].UnparentAndDispose();
            }

            Buttons = null;

            if (buttonLayout != null)
            {
                buttonLayout.UnparentAndDispose();
                buttonLayout = null;
            }
        }

        /// <summary>
        /// Matches by view ID rather than by reference. Returns -1 when the button or the array is
        /// null or no entry matches.
        /// </summary>
        int GetButtonIndex(ButtonBasicText button)
        {
            if (button == null || Buttons == null)
            {
                return -1;
            }

            for (int i = 0; i < Buttons.Length; i++)
            {
                if (Buttons[i].ID == button.ID)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// The key name is rewritten through KeyPressedNameInVerticalDirection before the press
        /// check. Only a press on a known button with a ButtonClick subscriber returns true and
        /// consumes the key. Releases, unknown buttons and the no-subscriber case return false and
        /// leave the key unhandled.
        /// </summary>
        bool OnButtonClicked(object source, View.KeyEventArgs e)
        {
            NotiLogger.Info(e.Key.KeyPressedName + " " + e.Key.State);
            e.Key.KeyPressedName = e.Key.KeyPressedNameInVerticalDirection();
            if (e.IsPressed())
            {
                if (ButtonClick != null && source is ButtonBasicText button)
                {
                    int index = GetButtonIndex(button);
                    if (index == -1)
                    {
                        NotiLogger.Error("Failed to get the index of clicked button");
                        return false;
                    }

                    NotiLogger.Info("Clicked Button " + index);
                    ButtonClick?.Invoke(index);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The execute path reports the same index through ButtonClick as a key press, but it has
        /// no return value with which to mark the event handled.
        /// </summary>
        void OnButtonExecute(object source, Component.ExecuteEventArgs e)
        {
            NotiLogger.Error("OnButtonExecute!");
            if (ButtonClick != null && source is ButtonBasicText button)
            {
                int index = GetButtonIndex(button);
                if (index == -1)
                {
                    NotiLogger.Error("Failed to get the index of touched button");
                    return;
                }

                NotiLogger.Info("Touched Button " + index);
                ButtonClick?.Invoke(index);
            }
        }

        /// <summary>
        /// Focus reports the button's text rather than its index.
        /// </summary>
        void OnButtonFocused(object sender, EventArgs e)
        {
            if (sender is ButtonBasicText button)
            {
                ButtonFocused?.Invoke(button.Text);
            }
        }

        /// <summary>
        /// Markup is disabled only for the one listed app ID; the title and description of every
        /// other app are parsed as markup.
        /// </summary>
        private bool IsMarkupText(string appId)
        {
            switch (appId)
            {
                case "com.quavilor.calendar-account-manager.alert":
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only an ImageOnly banner with a frame image starts its animation here; every other
        /// banner ignores the call.
        /// </summary>
        public void ProcessContentPostShow()
        {
            NotiLogger.Error("content post show");
            if (BannerType == BannerViewType.ImageOnly && (FrameImage != null))
            {
                FrameImage.Play();
            }
        }
    }
}
