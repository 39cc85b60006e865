/*
 * Carries the per-request context a command uses: listener, provider, session, request, user
 * configuration and SQL object. CommandBase disposal clears all of these.
 */
using Tizen.TV.Service.ContentSharing.Provider;

namespace Tizen.TV.Service.ContentSharing.Command
{
    class CommandBasicInfo
    {
        public IMessageListener Listener { get; set; } = null;
        public IContentProvider Provider { get; set; } = null;
        public string SessionID { get; set; } = null;
        public Request RequestInfo { get; set; } = null;
        public UserConfigurationInfo ConfigInfo { get; set; } = null;
        public SqlBase Sql { get; set; } = null;
    }
}
