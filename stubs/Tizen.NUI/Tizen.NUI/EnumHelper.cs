// Stand-in for NUI's EnumHelper (Tizen.NUI, internal): the text NUI stores for an enum value, its
// [Description] when it has one, else its name, and back.
using System;
using System.ComponentModel;
using System.Reflection;

namespace Tizen.NUI
{
    internal static class EnumHelper
    {
        internal static string GetDescription<T>(T value) where T : Enum
        {
            FieldInfo field = typeof(T).GetField(value.ToString());
            DescriptionAttribute description = field?.GetCustomAttribute<DescriptionAttribute>();
            return description != null ? description.Description : value.ToString();
        }

        internal static T GetValueByDescription<T>(string description) where T : Enum
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute attribute = field.GetCustomAttribute<DescriptionAttribute>();
                if ((attribute != null && attribute.Description == description) || field.Name == description)
                {
                    return (T)field.GetValue(null);
                }
            }
            return default(T);
        }
    }
}
