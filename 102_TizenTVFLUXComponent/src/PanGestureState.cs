namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The states of a drag on a component.
    /// </summary>
    public class PanGestureState
    {
        /// <summary>
        /// Where a drag and drop stands: started, moving, dropped, or a tap without a drag.
        /// </summary>
        public enum DragAndDropMode
        {
            Started,
            Dragging,
            Dropped,
            Tapped,
            None,
        }
    }
}
