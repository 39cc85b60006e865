// Stand-in for NUI's property value (Tizen.NUI.PropertyValue): holds one value of any kind and
// gives it back through Get.
namespace Tizen.NUI
{
    public class PropertyValue : BaseHandle
    {
        public PropertyValue(object value)
        {
            Value = value;
        }

        public PropertyValue() : this((object)null) { }
        public PropertyValue(int value) : this((object)value) { }
        public PropertyValue(float value) : this((object)value) { }
        public PropertyValue(bool value) : this((object)value) { }
        public PropertyValue(string value) : this((object)value) { }
        public PropertyValue(Color value) : this((object)value) { }
        public PropertyValue(Vector2 value) : this((object)value) { }
        public PropertyValue(Vector3 value) : this((object)value) { }
        public PropertyValue(Vector4 value) : this((object)value) { }
        public PropertyValue(Size value) : this((object)value) { }
        public PropertyValue(Position value) : this((object)value) { }
        public PropertyValue(Rectangle value) : this((object)value) { }
        public PropertyValue(PropertyMap value) : this((object)value) { }

        /// <summary>
        /// The value held.
        /// </summary>
        public object Value { get; }

        public bool Get(out int value) { bool ok = Value is int; value = ok ? (int)Value : 0; return ok; }
        public bool Get(out float value) { bool ok = Value is float || Value is int; value = Value is float f ? f : Value is int i ? i : 0; return ok; }
        public bool Get(out bool value) { bool ok = Value is bool; value = ok && (bool)Value; return ok; }
        public bool Get(out string value) { value = Value as string; return value != null; }
        public bool Get(Color value)
        {
            if (Value is Color c && value != null) { value.R = c.R; value.G = c.G; value.B = c.B; value.A = c.A; return true; }
            return false;
        }
        public bool Get(Vector2 value)
        {
            if (Value is Vector2 v && value != null) { value.X = v.X; value.Y = v.Y; return true; }
            return false;
        }
        public bool Get(Vector4 value)
        {
            if (Value is Vector4 v && value != null) { value.X = v.X; value.Y = v.Y; value.Z = v.Z; value.W = v.W; return true; }
            if (Value is Color c && value != null) { value.X = c.R; value.Y = c.G; value.Z = c.B; value.W = c.A; return true; }
            return false;
        }
        public bool Get(PropertyMap value)
        {
            // Keys already in the target map are kept here, because the stored map is merged in;
            // DALi's own Get assigns the stored map over the target, which replaces its contents.
            if (Value is PropertyMap m && value != null) { value.Merge(m); return true; }
            return false;
        }

        public override string ToString() => Value?.ToString() ?? "";
    }
}
