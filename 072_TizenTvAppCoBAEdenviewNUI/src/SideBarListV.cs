using Tizen.NUI;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    class SideBarListV : ListV
    {
        public SideBarListV(string name) : base("P_ListV_01")
        {
            Name = name;
            // Bouncing, auto focus and long-press motion are all off; holding a key only moves
            // focus at the key skip interval.
            BounceBackEnabled = false;
            //If the timeout occurs while holding, view will be pushed to screen point and not be moved.
            PushedBackEnabled = false;
            AutoFocusEnabled = false;
            LongPressMotionEnabled = false;
            KeySkipIntervalTime = 40;

            Padding = new Extents(0, 0, 0, 0);
            // The item divider gap and group gap match the thin dividers and group spacing the
            // bridge's divider settings expect.
            ItemDividerGap = 2;
            GroupGap = 7;

            // The scroll bar is hidden only if the preset has one.
            GetElement("ScrollBar")?.Hide();
        }
    }
}
