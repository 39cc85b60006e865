/*
 * Vertical spin control with two style hooks, both set through bindable properties.
 * CurrentValuePropertyMap carries a dictionary of property names and values. Its changed callback
 * filters that dictionary against two preset TextBox elements and applies what remains to them.
 * ValueItemGap carries an integer that is copied into the item gap of the layout element named
 * "Value". Neither public property has a getter, so values can only be written through the setters
 * or read back through the bindable properties.
 */
using Tizen.NUI;
using Tizen.NUI.Binding;

namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// SpinControl component.
    /// </summary>
    public class SpinControlV : SpinControlBase
    {
        /// <summary>
        /// Create an instance of SpinControl.
        /// </summary>
        /// <param name="preset">The preset resource of the spincontrol.</param>
        public SpinControlV(string preset = "C_SpinControlV_01") : base(preset)
        {
        }

        /// <summary>
        /// Dispose this component.
        /// </summary>
        /// <param name="type">dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            // Returning early on a second call keeps base.Dispose from running again once the flag
            // is set.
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
                // Storing through SetValue routes the map to the bindable property's changed
                // callback, which applies it.
                SetValue(CurrentValuePropertyMapProperty, value);
            }
        }

        /// <summary>
        /// ValueItemGap.(Hidden API)
        /// </summary>
        public int ValueItemGap
        {
            set
            {
                // Like the map, the gap only reaches the layout through ValueItemGapProperty's
                // changed callback.
                SetValue(ValueItemGapProperty, value);
            }
        }

        private System.Collections.Generic.Dictionary<string, object> privateCurrentValuePropertyMap
        {
            set
            {
                // A null map leaves both text boxes unchanged.
                if (value == null)
                {
                    return;
                }
                var elt = GetElement("1-2-1-1") as TextBox;
                if (elt != null)
                {
                    // Entries are copied to a list first, because removing keys from a dictionary
                    // while enumerating it throws.
                    foreach (var pair in new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>(value))
                    {
                        if (!elt.CanBeChanged(pair.Key))
                        {
                            // Removal mutates the caller's dictionary. If the first box refuses
                            // "a" out of {"a","b"}, the second box is offered only {"b"}.
                            value.Remove(pair.Key);
                        }
                    }
                    elt.SetProperty(value);
                }
                // The second text box is checked against the already reduced map, and a missing
                // element is simply skipped.
                elt = GetElement("1-2-1-2") as TextBox;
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

        private int privateValueItemGap
        {
            set
            {
                // If no element named "Value" exists, or it is not a Layout, the gap is dropped
                // silently.
                var layout = GetElement("Value") as Layout;
                if (layout != null)
                {
                    // With a gap of 10, the layout's ItemGap becomes 10. The property's default of
                    // 0 is applied only when a value is actually set.
                    layout.LayoutParam.ItemGap = value;
                }
            }
        }

        /// <summary>
        /// CurrentValuePropertyMapProperty.
        /// ( Hidden API)
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty CurrentValuePropertyMapProperty = BindableProperty.Create("CurrentValuePropertyMap", typeof(System.Collections.Generic.Dictionary<string, object>), typeof(SpinControlV), null, propertyChanged: (bindable, oldValue, newValue) =>
        {
            SpinControlV control = (SpinControlV)bindable;
            // The changed callback forwards the new map to the private setter, which performs the
            // filtering.
            control.privateCurrentValuePropertyMap = (System.Collections.Generic.Dictionary<string, object>)newValue;;
        });

        /// <summary>
        /// ValueItemGapProperty.
        /// ( Hidden API)
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static readonly BindableProperty ValueItemGapProperty = BindableProperty.Create("ValueItemGap", typeof(int), typeof(SpinControlV), 0, propertyChanged: (bindable, oldValue, newValue) =>
        {
            SpinControlV control = (SpinControlV)bindable;
            // The changed callback unboxes the new value to int for the private setter, which
            // writes it into the layout parameters.
            control.privateValueItemGap = (int)newValue;
        });
    }
}
