// Stand-in for the Tizen platform's recent application entry (Tizen.Applications.RecentApplicationInfo):
// the id of an application run lately.
namespace Tizen.Applications
{
    public class RecentApplicationInfo : ApplicationInfo
    {
        internal RecentApplicationInfo(string applicationId) : base(applicationId)
        {
        }
    }
}
