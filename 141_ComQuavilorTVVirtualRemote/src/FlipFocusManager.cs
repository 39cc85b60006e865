/*
 * Keeps track of the one keypad button that shows the highlighted background, and moves the
 * highlight from the old button to the new one when a button is picked. A lazily created shared
 * instance holds the current button, and the keypad tap handler sets it.
 */
using Tizen.NUI;
namespace Com.Quavilor.TV.VirtualRemote
{
    public class FlipFocusManager
    {
        private static FlipFocusManager focusManager = null;
        private FlipFocusManager()
        {
        }
        public static FlipFocusManager Instance
        {
            get
            {
                if (null == focusManager)
                {
                    focusManager = new FlipFocusManager();
                }
                return focusManager;
            }
        }
        ImageButton focusItem = null;
        public ImageButton CurrentFocusItem
        {
            get
            {
                return focusItem;
            }
            set
            {
                // The first assignment has no previous button to clear. Every later one turns off
                // the old highlight before the new one is turned on.
                if (null != focusItem)
                {
                    focusItem.FakeFocus = false;
                }
                focusItem = value;
                // The new value must not be null, because its highlight is switched on directly.
                focusItem.FakeFocus = true;
            }
        }
    }
}
