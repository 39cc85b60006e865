// Stand-in for NUI's bindable object (Tizen.NUI.Binding.BindableObject): keeps the values set per
// bindable property; an unset property reads its default (or its creator's); a set that changes the
// value runs the property's changed callback and raises PropertyChanged.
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
            if (values.TryGetValue(property, out object value))
            {
                return value;
            }
            if (property.DefaultValueCreator == null)
            {
                return property.DefaultValue;
            }
            // A created default is kept, as NUI keeps it: later reads get the same object.
            object created = property.DefaultValueCreator(this);
            if (values.TryGetValue(property, out value))
            {
                return value;
            }
            values[property] = created;
            return created;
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
            bool changed = !Equals(old, value);
            if (changed)
            {
                property.PropertyChanging?.Invoke(this, old, value);
            }
            values[property] = value;
            if (changed)
            {
                property.PropertyChanged?.Invoke(this, old, value);
                OnPropertyChanged(property.PropertyName);
            }
        }

        public void ClearValue(BindableProperty property) => values.Remove(property);

        public bool IsSet(BindableProperty property) => values.ContainsKey(property);
    }
}
