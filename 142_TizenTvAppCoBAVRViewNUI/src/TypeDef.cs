/*
 * Groups small enums that the view code uses: a direction with a None case, five moves including
 * Center, three up-key switch modes, five event kinds and three guide kinds.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class TypeDef
    {
        public enum Direction
        {
            Bottom,
            Top,
            None
        }

        public enum Move
        {
            Up,
            Down,
            Left,
            Right,
            Center
        }

        public enum UPKeySwitchMode
        {
            Default,
            Switch2ChannelList,
            Switch2EmptyListDone
        }

        public enum KPIEvents
        {
            INIT,
            SHOW,
            REMOVE,
            HIDE,
            SELECTED,
        }

        public enum GuideType
        {
            NONE,
            SINGLE,
            MUTI
        }
    }
}
