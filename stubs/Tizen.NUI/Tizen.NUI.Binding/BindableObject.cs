// Stand-in for NUI's bindable object (Tizen.NUI.Binding.BindableObject): keeps the values set per
// bindable property; a property with a default creator is read through it, another reads its set
// value or default; every set runs the property's changed callback and raises PropertyChanged (as
// NUI does when nothing is bound).
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Tizen.NUI.Binding
{
    public abstract class BindableObject : INotifyPropertyChanged
    {
        private readonly Dictionary<BindableProperty, object> values = new Dictionary<BindableProperty, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler BindingContextChanged;

        private object bindingContext;

        public object BindingContext
        {
            get => bindingContext;
            set
            {
                if (bindingContext != value)
                {
                    bindingContext = value;
                    OnBindingContextChanged();
                }
            }
        }

        protected virtual void OnBindingContextChanged() => BindingContextChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void OnPropertyChanged(string propertyName = null) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        public object GetValue(BindableProperty property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (property.DefaultValueCreator != null)
            {
                // As NUI does, a property with a creator is read through it each time (it reports the
                // object's own state, e.g. a popup's button count); the read value is kept.
                object created = property.DefaultValueCreator(this);
                values[property] = created;
                return created;
            }
            return values.TryGetValue(property, out object value) ? value : property.DefaultValue;
        }

        public void SetValue(BindableProperty property, object value)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }
            if (property.ValidateValue != null && !property.ValidateValue(this, value))
            {
                throw new ArgumentException("Value is an invalid value for " + property.PropertyName, nameof(value));
            }
            if (property.CoerceValue != null)
            {
                value = property.CoerceValue(this, value);
            }
            // The old value is read without running a default creator (which may itself set the value).
            object old = values.TryGetValue(property, out object stored) ? stored : property.DefaultValue;
            // As NUI does for an object with no bindings, every set runs the callbacks, also one of
            // the same value (e.g. a drop-down's ListOptionType = Type01, the default, builds its list).
            property.PropertyChanging?.Invoke(this, old, value);
            values[property] = value;
            property.PropertyChanged?.Invoke(this, old, value);
            OnPropertyChanged(property.PropertyName);
        }

        public void ClearValue(BindableProperty property) => values.Remove(property);

        public bool IsSet(BindableProperty property) => values.ContainsKey(property);
    }
}
