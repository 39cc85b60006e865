/*
 * Tracks which keypad button shows the highlight, through a lazily created shared instance.
 * Assigning a new item first clears the highlight image on the previous item, then sets it on the
 * new one, so at most one button is highlighted; assigning null only clears it.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    public class FlipFocusManager
    {
        private static FlipFocusManager focusManager;

        /// <summary>
        /// The constructor is private, so Instance is the only way to get this object.
        /// </summary>
        private FlipFocusManager() { }
        private ImageButton focusItem = null;

        public static FlipFocusManager Instance
        {
            get
            {
                if (focusManager == null)
                {
                    focusManager = new FlipFocusManager();
                }

                return focusManager;
            }
        }

        public ImageButton CurrentFocusItem
        {
            get { return focusItem; }
            set
            {
                if (null != focusItem) //set old item fake focus false
                {
                    focusItem.FakeFocus = false;
                }
                focusItem = value;
                if (null != focusItem) // set new item fake focus true
                {
                    focusItem.FakeFocus = true;
                }
                return;
            }
        }
    }
}
