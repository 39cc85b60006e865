/*
 * A temporary focus state whose type is always Popup, holding a dim type and the state to return
 * to. ReturnToDefaultFocus stays false unless the three-argument constructor sets it. Equality
 * compares only DimType, so popups with different return states compare equal.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class PopupState : TemporaryState
    {
        public DimType DimType { get; }
        public bool ReturnToDefaultFocus { get; } = false;

        public PopupState(FocusType returnToState, DimType dimType)
            : base(FocusType.Popup, returnToState)
        {
            DimType = dimType;
        }

        public PopupState(FocusType returnToState, DimType dimType, bool returnToDefaultFocus)
            : base(FocusType.Popup, returnToState)
        {
            DimType = dimType;
            ReturnToDefaultFocus = returnToDefaultFocus;
        }

        public override string ToString()
        {
            return string.Format($"{Type} returnType = {ReturnToState}");
        }

        public override bool Equals(object obj)
        {
            return obj is PopupState state && DimType == state.DimType;
        }
    }
}
