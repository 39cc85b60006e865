// Stand-in for NUI's PropertyMapSetterHelper (Tizen.NUI, internal): puts a value into a property map
// under a key.
namespace Tizen.NUI
{
    internal static class PropertyMapSetterHelper
    {
        internal static PropertyMap Add(PropertyMap map, string key, object value)
        {
            map?.Add(key, new PropertyValue(value));
            return map;
        }
    }
}
