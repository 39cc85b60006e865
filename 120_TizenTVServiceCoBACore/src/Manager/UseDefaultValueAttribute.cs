using System;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Marks the enum member that stands for "no value" (the one a missing or unknown value reads
    /// as). It only marks the member; nothing reads it in this build.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class UseDefaultValueAttribute : Attribute
    {
    }
}
