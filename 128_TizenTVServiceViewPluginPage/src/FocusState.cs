/*
 * Represents a focus state identified only by its FocusType, which alone decides equality and the
 * text form. The public constructor rejects Popup. The protected constructor with the bool skips
 * that check, so TemporaryState subclasses such as PopupState can use Popup.
 */
using System;
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    public class FocusState
    {
        public FocusType Type { get; }

        public FocusState(FocusType type)
        {
            Type = type;

            if (type == FocusType.Popup)
            {
                throw new Exception("Should use inherited state type");
            }
        }

        protected FocusState(FocusType type, bool inherited)
        {
            Type = type;
        }

        public override string ToString()
        {
            return Type.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is FocusState state && Type == state.Type;
        }
    }
}
