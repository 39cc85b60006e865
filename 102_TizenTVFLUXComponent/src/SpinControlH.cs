/*
 * Spin control whose current-value text can be restyled through a dictionary of property names and
 * values. Setting CurrentValuePropertyMap stores the map in a bindable property. That property's
 * changed callback hands the map to a private setter. The setter filters the map against two
 * preset TextBox elements and applies what remains to each of them.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// SpinControl component.
    /// </summary>
    public class SpinControlH : SpinControlBase
    {
        /// <summary>
        /// Create an instance of SpinControl.
        /// </summary>
        /// <param name="preset">The preset resource of the spincontrol.</param>
        public SpinControlH(string preset = "C_SpinControlH_01") : base(preset)
        {
        }

        /// <summary>
        /// Dispose this component.
        /// </summary>
        /// <param name="type">dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second dispose call returns here, so base.Dispose is reached only while the flag
            // is still false.
            if (disposed)
            {
                return;
            }

            if (type == DisposeTypes.Explicit)
            {
                //Called by User
            }

            base.Dispose(type);
        }

        /// <summary>
        /// CurrentValuePropertyMap.(Hidden API)
        /// </summary>
        public System.Collections.Generic.Dictionary<string, object> CurrentValuePropertyMap
        {
            set
            {
                // The setter only stores the value; the bindable property's changed callback does
                // the work of applying it to the text boxes.
                SetValue(CurrentValuePropertyMapProperty, value);
            }
        }

        private System.Collections.Generic.Dictionary<string, object> privateCurrentValuePropertyMap
        {
            set
            {
                if (value == null)
                {
                    return;
                }
                var elt = GetElement("1-2-2-1") as TextBox;
                if (elt != null)
                {
                    // A copy of the entries is enumerated because removing keys from the
                    // dictionary while enumerating it directly would throw.
                    foreach (var pair in new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>(value))
                    {
                        if (!elt.CanBeChanged(pair.Key))
                        {
                            // This removes the key from the caller's own dictionary, so a key
                            // refused by the first text box is also withheld from the second.
                            value.Remove(pair.Key);
                        }
                    }
                    elt.SetProperty(value);
                }
                // The second text box gets the map as already filtered by the first box, narrowed
                // further by its own CanBeChanged checks.
                elt = GetElement("1-2-2-2") as TextBox;
                if (elt != null)
                {
                    foreach (var pair in new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>(value))
                    {
                        if (!elt.CanBeChanged(pair.Key))
                        {
                            value.Remove(pair.Key);
                        }
                    }
                    elt.SetProperty(value);
                }
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValuePropertyMapProperty = BindableProperty.Create("CurrentValuePropertyMap", typeof(System.Collections.Generic.Dictionary<string, object>), typeof(SpinControlH), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            SpinControlH control = (SpinControlH)bindable;
            // A null map is ignored by the private setter, so nothing is applied to the text
            // boxes.
            control.privateCurrentValuePropertyMap = (System.Collections.Generic.Dictionary<string, object>)newValue;;
        });
    }
}
