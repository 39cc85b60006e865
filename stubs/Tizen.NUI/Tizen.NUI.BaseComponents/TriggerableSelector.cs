// Stand-in for NUI's triggerable selector (Tizen.NUI.BaseComponents.TriggerableSelector<T>): a
// selector bound to a view, whose value for the view's state is given to the view (the apply
// action) when it is made and each time Apply is asked; Reset unbinds it.
using System;

namespace Tizen.NUI.BaseComponents
{
    public class TriggerableSelector<T>
    {
        private readonly Selector<T> selector;
        private Action<T> apply;

        public TriggerableSelector(View view, Selector<T> selector, Action<T> apply, bool resetWhenNotApplicable) : this(view, selector, apply)
        {
            ResetWhenNotApplicable = resetWhenNotApplicable;
        }

        /// <summary>
        /// Whether the view's value is reset when the selector has none for its state.
        /// </summary>
        public bool ResetWhenNotApplicable { get; }

        public TriggerableSelector(View view, Selector<T> selector, Action<T> apply)
        {
            this.selector = selector;
            this.apply = apply;
            Apply(view);
        }

        /// <summary>
        /// Gives the view the value for its state now.
        /// </summary>
        public void Apply(View view)
        {
            if (apply != null && selector != null && view != null)
            {
                apply(selector.GetValue(view.State));
            }
        }

        public Selector<T> Get() => selector;

        public void Reset(View view) => apply = null;
    }
}
