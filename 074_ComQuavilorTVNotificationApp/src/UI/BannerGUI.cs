/*
 * Builds the banner view for one notification, choosing its structure from the notification's
 * banner type. Non-image-only banners hold a linear row with an icon column and a content column,
 * optionally followed by a divider and an addition view; image-only banners hold just a larger
 * content area. BannerContent fills the content area from the notification, and the whole tree is
 * laid out once at the end of the constructor. Dispose releases the child views and their layouts
 * before handing off to the base layout.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Com.Quavilor.TV.NotificationApp.Models;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    public class BannerGUI : Layout
    {
        private Layout iconAreaLayout;
        private Layout contentAreaLayout;
        /// <summary>
        /// Public so callers can reach the icon and content parts after construction; icon is only
        /// created on the non-image-only path and stays null for image-only banners.
        /// </summary>
        public BannerIcon icon;
        public BannerContent content;

        protected override void Dispose(DisposeTypes type)
        {
            //Dispose in reverse order
            icon?.UnparentAndDispose();
            // content is not added to the tree by this class, so it is disposed directly rather
            // than unparented, ahead of the layout it was built around.
            content?.Dispose();
            contentAreaLayout?.UnparentAndDispose();
            iconAreaLayout?.UnparentAndDispose();
            basicLayout?.UnparentAndDispose();

            if (dividerView != null)
            {
                dividerView.Dispose();
                dividerView = null;
            }

            if (additionView)
            {
                additionView.Dispose();
                additionView = null;
            }

            // Clearing the references after disposal lets the null checks above skip them if
            // Dispose runs again.
            icon = null;
            content = null;
            contentAreaLayout = null;
            iconAreaLayout = null;
            basicLayout = null;

            base.Dispose(type);
        }

        Layout basicLayout = null;
        DividerView dividerView = null;
        private AdditionView additionView = null;

        public BannerGUI(NotificationInfo notification) : base(LayoutTypes.LAYOUT_INDICATIVE)
        {
            // Every banner type other than ImageOnly takes the icon-plus-text path.
            if (notification.BannerType != BannerViewType.ImageOnly)
            {
                base.LayoutParam.Padding.Top = 6;
                base.LayoutParam.Padding.Bottom = 0;
                base.LayoutParam.Padding.Left = 2;
                base.LayoutParam.Padding.Right = 2;
                base.LayoutParam.ItemGap = 0;
                // Wrap-content sizing lets the banner grow to whatever the row and the optional
                // addition view need.
                base.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                base.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WRAP_CONTENT;

                basicLayout = new Layout(LayoutTypes.LAYOUT_LINEAR);
                basicLayout.LayoutParam.ItemGap = 0;
                basicLayout.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                basicLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                Add(basicLayout);

                iconAreaLayout = new Layout(LayoutTypes.LAYOUT_INDICATIVE);
                iconAreaLayout.UnitSizeWidth = 25;
                iconAreaLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                iconAreaLayout.LayoutParam.Align = Aligns.TOP_CENTER;
                // The 25-unit icon column is top-centered, so the icon stays level with the top of
                // the content however tall the text grows.
                basicLayout.Add(iconAreaLayout);

                // An empty or null icon path makes BannerIcon show its default icon instead.
                icon = new BannerIcon() { ResourceUrl = notification.IconPath };
                iconAreaLayout.Add(icon);

                contentAreaLayout = new Layout(LayoutTypes.LAYOUT_INDICATIVE);
                contentAreaLayout.UnitSizeWidth = 49;
                contentAreaLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                contentAreaLayout.LayoutParam.Align = Aligns.TOP_LEFT;
                contentAreaLayout.LayoutParam.Padding.Bottom = 2;
                content = new BannerContent(contentAreaLayout);
                // Create fills the content layout from the notification before that layout joins
                // the row.
                content.Create(notification);
                basicLayout.Add(contentAreaLayout);

                if (notification.HasAdditionInfo)
                {
                    NotiLogger.Info(notification.AdditionMessage ?? "");
                    // The divider and addition view are added to the banner itself rather than to
                    // the icon and content row.
                    dividerView = new DividerView(65);
                    dividerView.UnitSizeHeight = 3;
                    Add(dividerView);

                    additionView = new AdditionView();
                    additionView.IconUrl = notification.AdditionIconUrl;
                    additionView.Text = notification.AdditionMessage;
                    // 74 units matches the row above: 25 for the icon column plus 49 for the
                    // content column.
                    additionView.UnitSizeWidth = 74;
                    additionView.UnitSizeHeight =  14;
                    // The layout is updated after the icon URL and text are set, so it is sized
                    // with its content in place.
                    additionView.UpdateLayout();
                    Add(additionView);
                }
            }
			else
            {
                base.LayoutParam.Padding.Top = 6;
                base.LayoutParam.Padding.Bottom = 0;
                base.LayoutParam.Padding.Left = 2;
                base.LayoutParam.Padding.Right = 2;
                base.LayoutParam.ItemGap = 0;
                base.LayoutParam.WidthResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                base.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WRAP_CONTENT;

                contentAreaLayout = new Layout(LayoutTypes.LAYOUT_INDICATIVE);
                // Without an icon column, the content area gets a 58 by 63 unit area, centered at
                // the top.
                contentAreaLayout.UnitSizeWidth = 58;
                contentAreaLayout.UnitSizeHeight = 63;
                contentAreaLayout.LayoutParam.HeightResizePolicy = ResizePolicyTypes.WRAP_CONTENT;
                contentAreaLayout.LayoutParam.Align = Aligns.TOP_CENTER;
                contentAreaLayout.LayoutParam.Padding.Bottom = 2;

                content = new BannerContent(contentAreaLayout);
                content.Create(notification);
                Add(contentAreaLayout);

            }
            // One layout pass after all children are attached sizes the wrap-content tree for
            // whichever branch ran.
            UpdateLayout();
        }

    }
}
