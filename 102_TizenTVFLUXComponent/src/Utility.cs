/*
 * Shared helpers for FLUX components: a single app-wide toast with a self-dismissing timer, and
 * key-name remapping for a wheel device. The others are hex-to-colour conversion, a staggered
 * bounce-back over the items of two lists, stack-trace dumping, an image crop calculation and a UI
 * direction check. Two data types round it out, plus a collection that forwards added state
 * definitions to its owner component. The toast helper is the only part that keeps static state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Application.Window;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Core;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// Shows a toast popup on the default layer.
    /// </summary>
    public class ToastUtil
    {
        /// <summary>
        /// One toast, layout and timer are shared by all callers. The toast and layout are created
        /// on first use and then reused, so a new call replaces the message of a toast already on
        /// screen.
        /// </summary>
        private static PopupToast popupToast;
        private static RootLayout rootLayout;
        private static Timer timer;

        /// <summary>
        /// Shows the Toast.
        /// </summary>
        /// <param name="message">string message.</param>
        /// <param name="duration">Show the Toast for the specified duration until the timer expires.</param>
        /// <exception cref="ArgumentNullException"> Thrown when one of mandatory parameters is null.</exception>
        /// <since_tizen> 6 </since_tizen>
        public static PopupToast BakeToast(string message, int duration = 3000)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message", "message cannot be null");
            }

            if (popupToast == null)
            {
                CreateToast();
            }

            popupToast.MessageText = message;
            rootLayout?.UpdateLayout();
            // Each call restarts the countdown, so a second message shown before the first expires
            // stays up for its own full duration.
            CreateTimer((uint)duration);
            return popupToast;
        }

        private static void CreateToast()
        {
            if (rootLayout == null)
            {
                rootLayout = new RootLayout(Window.Instance.GetDefaultLayer());
                rootLayout.LayoutParam.Align = Aligns.Center;
            }

            popupToast = new PopupToast("P_PopupToast_03")
            {
                UnitSizeWidth = 10,
                UnitSizeHeight = 10
            };
            rootLayout.Add(popupToast);
        }

        private static void CreateTimer(uint millisecond)
        {
            // A running timer is stopped and released first, so only one Tick handler can hide the
            // toast.
            DisposeTimer();
            timer = new Timer(millisecond);
            timer.Tick += TimerTick;

            if (popupToast != null)
            {
                rootLayout?.RaiseToTop();
                popupToast.ShowWithAppearAnimation();
            }

            timer.Start();
        }

        private static void DisposeTimer()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Tick -= TimerTick;
                timer.Dispose();
                timer = null;
            }
        }

        /// <summary>
        /// Hides the toast and returns false, which tells the NUI timer not to repeat; the timer
        /// has already been disposed at this point.
        /// </summary>
        private static bool TimerTick(object source, EventArgs e)
        {
            DisposeTimer();

            if (popupToast != null)
            {
                popupToast.HideWithDisappearAnimation();
            }

            return false;
        }
    }

    /// Currently, device driver is sending a wrong key event.
    /// This reason is hardware issue.
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class TVKeyExtension
    {
        /// <summary>
        /// This is a called only by FLUX internally.
        /// Checks whether the key event was sent by the wheel device.
        /// </summary>
        /// <param name="key">Key that has been pressed happened event</param>
        /// <returns>if this key event is occurred by wheel, then return "true". otherwise return "false"</returns>
        public static bool IsWheelEvent(this Key key) => key?.DeviceName == "detent_key_device";

        /// <summary>
        /// if it is wheel event, the KeyPressedName Right is returned as Down and Left as Up. If not return key.KeyPressedName.
        /// </summary>
        /// <param name="key">Key that has been pressed happened event</param>
        /// <returns>if it is wheel event, Down for Right and Up for Left. Otherwise key.KeyPressedName.</returns>
        public static string KeyPressedNameInVerticalDirection(this Key key)
        {
            // From the wheel, only Right and Left are remapped; other wheel keys and all non-wheel
            // keys pass through unchanged. A null key yields null, because IsWheelEvent is false
            // for it.
            if (key.IsWheelEvent())
            {
                if(key.KeyPressedName == "Right")
                {
                    return "Down";
                }
                else if(key.KeyPressedName == "Left")
                {
                    return "Up";
                }
            }
            return key?.KeyPressedName;
        }
    }

    /// <summary>
    /// Utility class to handle FLUX Utility related operatins
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// Convert hex color value to NUI Color
        /// </summary>
        /// <param name="hex">hex color value</param>
        /// <param name="a">alpha value</param>
        /// <returns>NUI Color value</returns>
        public static Color Hex2Color(uint hex, float a)
        {
            float r = 0.0f;
            float g = 0.0f;
            float b = 0.0f;

            // The low byte is blue, the next is green and the third is red; any top byte is
            // ignored and alpha comes from a. Example: 0xFF8000 gives r 1.0, g 128/255 ≈ 0.502, b
            // 0.
            b = ((float)(hex & 0xFF)) / 255.0f;
            g = ((float)((hex >> 8) & 0xFF)) / 255.0f;
            r = ((float)((hex >> 16) & 0xFF)) / 255.0f;

            return new Color(r, g, b, a);
        }

        /// <summary>
        /// Nudges every item view of two lists and brings it back, staggered by position. "Left"
        /// walks each list from its first child and nudges items right; "Right" walks each from its
        /// last child and nudges them left. list1 is always done before list2, and the stagger
        /// index carries over from one to the other. Any other direction logs an error and plays
        /// nothing.
        /// </summary>
        public static void PlayBounceBackMotion(Animation bounceBackAni, ListH list1, ListH list2, string direction)
        {
            // A null animation, or one still playing, is left alone, so repeated triggers do not
            // restart a bounce halfway through.
            if (bounceBackAni == null || bounceBackAni.State == Animation.States.Playing)
            {
                return;
            }
            ChildHelper childHelper1 = GetChildHelper(list1);
            ChildHelper childHelper2 = GetChildHelper(list2);
            if (childHelper1 == null || childHelper2 == null)
            {
                return;
            }

            // The same Animation object is reused, so the motions from the previous bounce are
            // cleared before new ones are added.
            bounceBackAni.Clear();
            if (direction == "Left")
            {
                int index = 0;
                index = ConfigureLeftBounceBack(bounceBackAni, childHelper1, index);
                index = ConfigureLeftBounceBack(bounceBackAni, childHelper2, index);
            }
            else if (direction == "Right")
            {
                int index = -1;
                index = ConfigureRightBounceBack(bounceBackAni, childHelper1, index);
                index = ConfigureRightBounceBack(bounceBackAni, childHelper2, index);
            }
            else
            {
                FluxLogger.Error("Not supported direction : {0}", direction);
                return;
            }

            bounceBackAni.Play();
        }

        /// <summary>
        /// Returns the ChildHelper of the list's "List" element when that element is a
        /// ScrollableBase. A null list or any other element logs an error and returns null, which
        /// makes PlayBounceBackMotion skip.
        /// </summary>
        private static ChildHelper GetChildHelper(ListH list)
        {
            if (list?.GetElement("List") is ScrollableBase listScrollableBase)
            {
                return listScrollableBase.GetChildHelper();
            }
            FluxLogger.Error("childHelper is null");
            return null;
        }

        private static int ConfigureLeftBounceBack(Animation bounceBackAni, ChildHelper childHelper, int bounceIndex)
        {
            int childCount = childHelper.GetChildCount();
            for (int i = 0; i < childCount; i++)
            {
                var currentItem = childHelper.GetChildAt(i);

                if (currentItem?.ItemView == null)
                {
                    continue;
                }

                float originalPositionX = currentItem.ItemView.PositionX;
                // Each item starts 33 ms times the stagger index, moves 3 units over 200 ms and
                // returns over the next 500 ms. Example: index 2 moves out from 66 to 266 ms and
                // back from 266 to 766 ms.
                int startTime = 33 * bounceIndex;
                int endTime = startTime + 200;

                bounceBackAni.AnimateTo(currentItem.ItemView, "PositionX", originalPositionX + DisplayMetrics.Instance.UnitToPixel(3), startTime, endTime);

                startTime = endTime;
                endTime = startTime + 500;

                bounceBackAni.AnimateTo(currentItem.ItemView, "PositionX", originalPositionX, startTime, endTime);

                // Only real item views advance the stagger, and it stops at 5, so the sixth item
                // view onward all start at 165 ms. Example: with three items in list1, list2's
                // first item starts at 99 ms.
                if (currentItem.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW && bounceIndex < 5)
                {
                    bounceIndex++;
                }
            }
            return bounceIndex;
        }

        private static int ConfigureRightBounceBack(Animation bounceBackAni, ChildHelper childHelper, int bounceIndex)
        {
            int childCount = childHelper.GetChildCount();
            for (int i = childCount - 1; i >= 0; i--)
            {
                var currentItem = childHelper.GetChildAt(i);

                if (currentItem?.ItemView == null)
                {
                    continue;
                }

                // Here the index is advanced before it is used and starts at -1, so the last item
                // view starts at 0 ms. The same cap of 5 applies, and the move is 3 units to the
                // left.
                if (currentItem.ItemType == ScrollableItem.Type.TYPE_ITEM_VIEW && bounceIndex < 5)
                {
                    bounceIndex++;
                }

                float originalPositionX = currentItem.ItemView.PositionX;
                int startTime = 33 * bounceIndex;
                int endTime = startTime + 200;

                bounceBackAni.AnimateTo(currentItem.ItemView, "PositionX", originalPositionX - DisplayMetrics.Instance.UnitToPixel(3), startTime, endTime);

                startTime = endTime;
                endTime = startTime + 500;

                bounceBackAni.AnimateTo(currentItem.ItemView, "PositionX", originalPositionX, startTime, endTime);
            }
            return bounceIndex;
        }


        /// <summary>
        /// Appends the current stack trace and a separator line to the named file under /tmp, or
        /// writes the trace to the fatal log when filename is null. Any exception, such as an
        /// unwritable path, is logged rather than thrown.
        /// </summary>
        internal static void PrintCallStack(string filename = "FLUX.BackTrace.log")
        {
            try {
                var stack = Environment.StackTrace;
                if (filename != null) {
                    string filepath = "/tmp/" + filename;
                    var writer = new System.IO.StreamWriter(filepath, true);
                    writer.WriteLine(stack);
                    writer.WriteLine("-------------------------------------------------------");
                    writer.Flush();
                    writer.Dispose();
                    writer = null;
                } else {
                    FluxLogger.Fatal("{0}", stack);
                }
            } catch (Exception e) {
                FluxLogger.Fatal("{0}", e.Message);
            }
        }
        /// <summary>
        /// Returns the centred part of the image whose aspect ratio matches the view, as fractions
        /// of the image (x, y, width, height), cropping the image's longer side. Example: a 100x100
        /// view and a 200x100 image give imageRatio 2 &gt; 1 and a scale of 1. The visible width is
        /// then 100 and the ratio 0.5, so the area is (0.25, 0, 0.5, 1).
        /// </summary>
        internal static RelativeVector4 CalculateCropPixelArea(float sizeWidth, float sizeHeight, Size2D imageSize)
        {
            RelativeVector4 area;

            float viewRatio = sizeWidth / sizeHeight;
            float imageRatio = (float)imageSize.Width / (float)imageSize.Height;

            if (imageRatio > viewRatio) //if image is wider than view
            {
                float revisedImageHeight = imageSize.Height / sizeHeight;
                float revisedImageWidth = sizeWidth * revisedImageHeight;
                float croppedImageToImageRatio = revisedImageWidth / (float)imageSize.Width;

                area = new RelativeVector4(
                    0.5f * (1.0f - croppedImageToImageRatio),
                    0.0f,
                    croppedImageToImageRatio,
                    1.0f);
            }
            else if (imageRatio < viewRatio) //if view is wider than image
            {
                // The same steps on the other axis: the full width is kept and the height fraction
                // is centred vertically. Equal ratios use the whole image.
                float revisedImageWidth = imageSize.Width / sizeWidth;
                float revisedImageHeight = sizeHeight * revisedImageWidth;
                float croppedImageToImageRatio = revisedImageHeight / (float)imageSize.Height;

                area = new RelativeVector4(
                    0.0f,
                    0.5f * (1.0f - croppedImageToImageRatio),
                    1.0f,
                    croppedImageToImageRatio);
            }
            else
            {
                area = new RelativeVector4(0, 0, 1.0f, 1.0f);
            }
            return area;
        }

        /// <summary>
        /// True only when the requested direction equals the system UI direction and that direction
        /// is LRTB or RLTB; any other value gives false.
        /// </summary>
        internal static bool NeedKeepOriginalSettings(UIDirection UIDirection)
        {
            if(((SystemProperty.Instance.UIDirection == UIDirection.LRTB) && (UIDirection == UIDirection.LRTB)) ||
                (SystemProperty.Instance.UIDirection == UIDirection.RLTB) && (UIDirection == UIDirection.RLTB)){
                return true;
            }
            return false;
        }
    }

    public class KeyValueOfThemeColor
    {
        public string PropertyName { get; set; }
        public string ColorValue { get; set; }
        public ThemeColorType ColorType { get; set; }
    }

    public class StatePropertyDefinition
    {
        public string StateName { get; set; }
        public string PropertyName { get; set; }
        public object PropertyValue { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StatePropertyDefinitionCollection : System.Collections.ObjectModel.Collection<StatePropertyDefinition>
    {
        /// <summary>
        /// Component that receives every definition added to this collection.
        /// </summary>
        protected Component owner;

        [EditorBrowsable(EditorBrowsableState.Never)] public StatePropertyDefinitionCollection(Component owner)
        {
            if (owner == null)
            {
                throw new ArgumentNullException("the arugment 'owner' is null");
            }

            this.owner = owner;
        }

        /// <summary>
        /// Forwards the definition to the owner without calling the base method, so the definition
        /// is applied but not stored and the collection itself holds no items.
        /// </summary>
        protected override void InsertItem(int index, StatePropertyDefinition item)
        {
            owner.UpdateStateProperty(item.StateName, item.PropertyName, item.PropertyValue);
        }
    }
}
