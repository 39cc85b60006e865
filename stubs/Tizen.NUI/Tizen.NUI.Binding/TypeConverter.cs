// Stand-in for NUI's XAML type converter base (Tizen.NUI.Binding.TypeConverter).
using System;
using System.Globalization;

namespace Tizen.NUI.Binding
{
    public abstract class TypeConverter
    {
        public virtual bool CanConvertFrom(Type sourceType) => sourceType == typeof(string);

        public virtual object ConvertFrom(CultureInfo culture, object o) => ConvertFromInvariantString(o as string);

        public virtual object ConvertFrom(object o) => ConvertFromInvariantString(o as string);

        public virtual object ConvertFromInvariantString(string value) => throw new NotImplementedException();

        public virtual string ConvertToString(object value) => value?.ToString();
    }
}
