// Namespaces of the TV UI components that files (here and in the apps) import while no type in
// them that they use is among this part's sources yet: each holds only a marker, so the imports
// resolve.
namespace Tizen.TV.NUI.GraphicsProcessing.Svg
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.GraphicsEffect
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.GUIBuilder
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.GUIComponents
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.GraphicsProcessingUnit
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.GraphicsUtility
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.GenericComponents
{
    internal static class NamespaceMarker
    {
    }
}

namespace Tizen.TV.NUI.Component
{
    internal static class NamespaceMarker
    {
    }
}

// The TV applications library's namespace (imported here, no type of it used).
namespace Tizen.TV.Applications
{
}

namespace Tizen.TV.NUI.Components
{
    internal static class NamespaceMarker
    {
    }
}
