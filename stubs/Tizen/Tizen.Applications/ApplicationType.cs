// Stand-in for the Tizen platform's application kinds (Tizen.Applications.ApplicationType).
namespace Tizen.Applications
{
    public enum ApplicationType
    {
        All = 0,
        Ui,
        Service,
        Widget,
        Watch,
    }
}
