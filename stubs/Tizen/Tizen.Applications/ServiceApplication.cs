// Stand-in for the Tizen platform's service application (Tizen.Applications.ServiceApplication):
// a CoreApplication without a window; Run is CoreApplication's host loop.
namespace Tizen.Applications
{
    public class ServiceApplication : CoreApplication
    {
    }
}
