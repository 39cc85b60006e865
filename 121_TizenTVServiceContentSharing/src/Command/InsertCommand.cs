/*
 * Passes the insert statement from the command's info to its provider's Insert.
 */
using System;

namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class InsertCommand : CommandBase
    {
        public InsertCommand(CommandBasicInfo info) : base(info)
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
                Info.Provider.Insert(Info.Sql as SqlInsert, this, Info.RequestInfo);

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
