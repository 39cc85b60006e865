using System;
using System.Linq;

namespace Tizen.TV.NUI
{
    /**
     * @brief The Utility class.
     * 
     * @since_tizen 5.0
     */
    public class Utility
    {
        /**
         * @brief "Normal"
         * 
         * @since_tizen 10
         * @privlevel PFIN1-TV-3-STABLE
         * @privilege_status STABLE
         */
        public static readonly string Normal = "Normal";
        /**
         * @brief "Disabled"
         * 
         * @since_tizen 10
         * @privlevel PFIN1-TV-3-STABLE
         * @privilege_status STABLE
         */
        public static readonly string Disabled = "Disabled";
        /**
         * @brief "Selected"
         * 
         * @since_tizen 10
         * @privlevel PFIN1-TV-3-STABLE
         * @privilege_status STABLE
         */
        public static readonly string Selected = "Selected";
        /**
         * @brief "Focused"
         * 
         * @since_tizen 10
         * @privlevel PFIN1-TV-3-STABLE
         * @privilege_status STABLE
         */
        public static readonly string Focused = "Focused";
        /**
         * @brief "DisableFocused"
         * 
         * @since_tizen 10
         * @privlevel PFIN1-TV-3-STABLE
         * @privilege_status STABLE
         */
        public static readonly string DisableFocused = "DisableFocused";

        /**
         * @brief It converts hexadecimal color code to Color object.
         *
         * @since_tizen 5.0
         * @param [in] hex Hexadecimal color value 
         * @param [in] a Alpha value
         * @return Color object
         * @privlevel PUBLIC
         * @privilege_status STABLE
         * @remarks @execution This method is PUBLIC API(from Tizen NUI tv) and can be used without limitation.
         */
        public static Tizen.NUI.Color Hex2Color(uint hex, float a)
        {
            // Only the low 24 bits are read, as 0xRRGGBB; any bits above bit 23 are ignored, so
            // alpha always comes from the separate argument.
            float b = 0.0f;
            float g = 0.0f;
            float r = 0.0f;

            // Each channel is masked to one byte and scaled to the range 0 to 1. For example,
            // 0xFF8000 gives r = 1.0, g = 128/255 ≈ 0.502 and b = 0.0.
            b = (float)((hex) & 0x000000FF) / 255.0f;
            g = (float)((hex >> 8) & 0x000000FF) / 255.0f;
            r = (float)((hex >> 16) & 0x000000FF) / 255.0f;

            return new Tizen.NUI.Color(r, g, b, a);
        }

        /**
         * @brief It dumps the object tree of given view class.
         *
         * @since_tizen 9
         * @param [in] parent Dump the object tree of this view
         * @privlevel PUBLIC
         * @privilege_status STABLE
         */
        public static void ObjectDump(Tizen.NUI.BaseComponents.View parent = null)
        {
            // A null root logs nothing and does not throw.
            if (parent == null) return;

            int depth = 0;
            Dump(parent, depth);
        }

        /// <summary>
        /// This walks the tree depth first, writing one line per view before its children, so the
        /// log reads top down in the order of ChildCount and GetChildAt.
        /// </summary>
        private static void Dump(Tizen.NUI.BaseComponents.View parent, int depth = 0)
        {
            string indent = "";
            // Each level of depth adds one "- " prefix, so a grandchild line starts with "- - ".
            for (int i = 0; i < depth; ++i)
            {
                indent += "- ";
            }
            string dumpBuf = indent + "Name[" + parent.Name + "] Type[" + parent.GetTypeName() + "] Visible[" + parent.Visibility.ToString() +
                             "] ParentOrigin[" + parent.ParentOrigin.X.ToString() + ", " + parent.ParentOrigin.Y.ToString() +
                             "] PivotPoint[ " + parent.PivotPoint.X.ToString() + ", " + parent.PivotPoint.Y.ToString() +
                             "] PositionUsesPivotPoint[" + parent.PositionUsesPivotPoint.ToString() + "] Rect[" + parent.PositionX.ToString() + ", " + parent.PositionY.ToString() + ", " + parent.SizeWidth.ToString() + ", " + parent.SizeHeight.ToString() + "]";

            // An ImageView adds its resource URL and a TextLabel adds its text and font details.
            // Any other view type writes only the common fields.
            var imageView = parent as Tizen.NUI.BaseComponents.ImageView;
            if (imageView != null)
            {
                dumpBuf += " Uri[" + imageView.ResourceUrl + "]";
            }
            else
            {
                var textLabel = parent as Tizen.NUI.BaseComponents.TextLabel;
                if (textLabel != null)
                {
                    dumpBuf += " Text[" + textLabel.Text + "] FontFamily[" + textLabel.FontFamily + "] PointSize[" + textLabel.PointSize.ToString() + "]";
                }
            }

            // Every line is written at error level, so the dump still shows when lower log levels
            // are filtered out.
            TNLog.E(dumpBuf);
            for (uint i = 0; i < parent.ChildCount; ++i)
            {
                Tizen.NUI.BaseComponents.View child = parent.GetChildAt(i);
                // Null children are skipped rather than ending the walk.
                if (child != null)
                {
                    Dump(child, depth + 1);
                }
            }
        }
    }
} 
