// Stand-in for NUI's linker hint (Tizen.NUI.PreserveAttribute): marks members to keep.
using System;

namespace Tizen.NUI
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
