using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Plugin
{
    /// <summary>
    /// The one instance the FirstScreen program (011) creates in its lazy start, beside the widget
    /// loader; the service plug-ins themselves are loaded per app by ServicePluginHelper.
    /// </summary>
    public class ServicePluginManager : Singleton<ServicePluginManager>
    {
    }
}
