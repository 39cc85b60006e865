/*
 * Defines two empty internal attribute classes, EmbeddedAttribute and IsReadOnlyAttribute, inside
 * this assembly.
 */
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        public EmbeddedAttribute() { }
    }
}

namespace System.Runtime.CompilerServices
{
    internal sealed class IsReadOnlyAttribute : Attribute {
        public IsReadOnlyAttribute() { }
    }
}
