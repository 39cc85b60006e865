/*
 * Passes the delete statement from the command's info to its provider's Delete.
 */
using System;

namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class DeleteCommand : CommandBase
    {
        public DeleteCommand(CommandBasicInfo info) : base(info)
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
                Info.Provider.Delete(Info.Sql as SqlDelete, this, Info.RequestInfo);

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
