// Stand-in for Tizen.Applications.AppControlOperations: the platform's app control operation names.
namespace Tizen.Applications
{
    public static class AppControlOperations
    {
        public const string Default = "http://tizen.org/appcontrol/operation/default";

        public const string Main = "http://tizen.org/appcontrol/operation/main";
    }
}
