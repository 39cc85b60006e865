// Stand-in for the Tizen platform's package installation modes (Tizen.Applications.InstallationMode).
namespace Tizen.Applications
{
    public enum InstallationMode
    {
        Normal = 0,
        Mount,
    }
}
