using Tizen.TV.Broadcast.TVService.API.Interface;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    /// <summary>
    /// One per process. Whether the TV service is terminated follows its activate and
    /// deactivate signals, as the signal subscriber receives them.
    /// </summary>
    internal class ServiceUtility : IServiceUtility
    {
        private static readonly ServiceUtility instance = new ServiceUtility();
        private volatile bool isTerminated = false;

        private ServiceUtility()
        {
        }

        internal static ServiceUtility Instance()
        {
            return instance;
        }

        internal void SetTerminated(bool terminated)
        {
            isTerminated = terminated;
        }

        public void IsTvsTerminated(ref bool isTerminated)
        {
            isTerminated = this.isTerminated;
            Logger.Info("IsTvsTerminated() returned: isTerminated=" + isTerminated);
        }
    }
}
