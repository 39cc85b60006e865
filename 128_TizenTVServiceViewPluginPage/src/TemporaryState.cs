using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    /// <summary>
    /// This class describes a temporary FocusState.
    ///
    /// Temporary state should have a state to return to when popped.
    ///
    /// </summary>
    public abstract class TemporaryState : FocusState
    {
        /// <summary>
        /// State to restore when this temporary state is removed.
        /// </summary>
        public FocusType ReturnToState { get; }

        public TemporaryState(FocusType currentState, FocusType returnToState)
            : base(currentState, true)
        {
            ReturnToState = returnToState;
        }
    }
}
