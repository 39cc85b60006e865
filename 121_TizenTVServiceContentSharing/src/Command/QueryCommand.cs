/*
 * Passes the query statement from the command's info to its provider's Query; in a copy chain
 * built by CopyToCommandFactory it runs before the copy.
 */
using System;

namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class QueryCommand : CommandBase
    {
        public QueryCommand(CommandBasicInfo info) : base(info)
        {
            CoBA.Common.FSLogger.Info("[CoSS]");
        }

        /// <summary>
        /// The finalizer only writes a log entry.
        /// </summary>
        ~QueryCommand()
        {
            CoBA.Common.FSLogger.Info("[CoSS]");
        }

        #region Public Methods
        public override bool Execute(ActionType action)
        {
            // Whatever action is passed, the base check runs with ActionType.Execute; if it fails,
            // the provider is skipped and true is returned.
            if (base.Execute(ActionType.Execute) == false)
            {
                return true;
            }

            try
            {
                Info.Provider.Query(Info.Sql as SqlQuery, this, Info.RequestInfo);

                return true;
            }
            catch (Exception e)
            {
                SendException(ref e);
            }
            return false;

        }
        #endregion Public Methods
    }
}
