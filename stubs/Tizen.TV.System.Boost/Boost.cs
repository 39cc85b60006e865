// Stand-in for the TV platform's CPU boost service (Tizen.TV.System.Boost.Boost): there is no
// boost governor here, so a request is kept as the last one made and answers with no boost time.
namespace Tizen.TV.System.Boost
{
    public class Boost
    {
        public string LastAppId { get; private set; }

        public int LastPid { get; private set; }

        public void BoostRequestByAppId(string appId, int pid, out BoostCsfsInfo info)
        {
            LastAppId = appId;
            LastPid = pid;
            info = default;
            info.parent.frameworkType = BoostTypeFramework.Csfs;
            info.csfsEvent = BoostCsfsEvent.OpenApp;
            info.boostingTimeMs = 0;
        }

        public void BoostRequestByPid(int pid, out BoostGenericInfo info)
        {
            LastAppId = null;
            LastPid = pid;
            info = default;
            info.parent.frameworkType = BoostTypeFramework.FRAMEWORK_APP_LAUNCH;
            info.boostingTimeMs = 0;
        }
    }
}
