// Stand-in for NUI's gesture base (Tizen.NUI.Gesture): its state.
namespace Tizen.NUI
{
    public class Gesture : BaseHandle
    {
        public enum StateType
        {
            Clear,
            Started,
            Continuing,
            Finished,
            Cancelled,
            Possible,
        }

        /// <summary>
        /// Settable in this stub so a caller can build a gesture in any state; NUI's Gesture.State
        /// is read-only.
        /// </summary>
        public StateType State { get; set; } = StateType.Clear;

        public GestureSourceType SourceType { get; set; } = GestureSourceType.Touch;

        public GestureSourceDataType SourceData { get; set; } = GestureSourceDataType.Invalid;
    }
}
