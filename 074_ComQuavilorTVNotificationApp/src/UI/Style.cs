/*
 * Shared UI helpers: Bezier easing curves for named animation styles, a timestamp string that
 * shows only the time for today, and a named dim overlay view with an extension method that finds
 * and removes it by that name.
 */
using System;
using Tizen.TV.Application.Utility;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Com.Quavilor.TV.NotificationApp.UI
{
    public static class Style
    {
        public const string FONT_ONSCREENUI_400 = "QuavilorOneUI_400";
        public const string FONT_ONSCREENUI_600 = "QuavilorOneUI_600";
        /// <summary>
        /// Each style maps to two cubic Bezier control points, which are given to AlphaFunction. A
        /// style not listed leaves both points null.
        /// </summary>
        public static AlphaFunction GetAlphaFunction(AnimationStyle style)
        {
            Vector2 firstPoint = null;
            Vector2 secondPoint = null;

            switch (style)
            {
                case AnimationStyle.Elastic:
                    firstPoint = new Vector2(0.21f, 1.5f);
                    secondPoint = new Vector2(0.54f, 1f);
                    break;
                case AnimationStyle.Out:
                    firstPoint = new Vector2(0.15f, 1f);
                    secondPoint = new Vector2(0.35f, 1f);
                    break;
                case AnimationStyle.Basic:
                    firstPoint = new Vector2(0.3f, 0f);
                    secondPoint = new Vector2(0.15f, 1f);
                    break;
                case AnimationStyle.BreathIn:
                    firstPoint = new Vector2(0.5f, 0f);
                    secondPoint = new Vector2(0.7f, 1f);
                    break;
                case AnimationStyle.BreathOut:
                    firstPoint = new Vector2(0.3f, 0f);
                    secondPoint = new Vector2(0.4f, 1f);
                    break;
            }
            return new AlphaFunction(firstPoint, secondPoint);
        }

        /// <summary>
        /// ticks are DateTime ticks. A date on the same local calendar day as now uses the Time2
        /// format; other days use TimeUtil's default format. Ticks outside DateTime's range throw,
        /// and every exception yields an empty string.
        /// </summary>
        public static string GetTimestampString(long ticks)
        {
            try
            {
                var dateTime = new DateTime(ticks);
                if (dateTime.Date == DateTime.Now.Date)
                {
                    return TimeUtil.ConvertToDateTimeString(dateTime, TimeUtil.TimeStringFormatType.Time2);
                }
                return TimeUtil.ConvertToDateTimeString(dateTime);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static View GetMaskView(Size2D size = null)
        {
            // The colour is RGB 19, 29, 34 out of 255 at 40% opacity. The name is the key
            // RemoveMaskView searches for.
            View maskView = new View()
            {
                Name = "maskViewForDim",
                BackgroundColor = new Color(19.0f / 255, 29.0f / 255, 34.0f / 255, 0.4f),
            };
            // Without a size the mask fills its parent; with one it takes that fixed pixel size.
            if (size is null)
            {
                maskView.WidthResizePolicy = ResizePolicyType.FillToParent;
                maskView.HeightResizePolicy = ResizePolicyType.FillToParent;
            }
            else
            {
                maskView.Size2D = size;
            }
            return maskView;
        }

        /// <summary>
        /// An extension method on any view. It does nothing for a null view or when no child named
        /// maskViewForDim is found; otherwise it unparents and disposes the child it finds.
        /// </summary>
        public static void RemoveMaskView(this View view)
        {
            if (view == null) return;
            View maskViewForDim = view.FindChildByName("maskViewForDim");
            if (maskViewForDim is null) return;
            maskViewForDim.UnparentAndDispose();
        }
    }
}
