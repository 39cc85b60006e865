/*
 * Performs a copy through the provider held in the command's info; when run as a successor, it
 * takes its sources from the preceding command's result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class CopyToCommand : CommandBase
    {
        public CopyToCommand(CommandBasicInfo info) : base(info)
        {
            FSLogger.Info("[CoSS]");
        }

        #region Public Methods
        public override bool Execute(ActionType action)
        {
            // If the base check fails, the provider is not called and true is still returned.
            if (base.Execute(ActionType.Execute) == false)
            {
                return true;
            }

            try
            {
                //#Extract CopyToCommand successor Result
                if (action == ActionType.Successor)
                {
                    // Takes the first value of every ContentInfoList entry, which is the
                    // LocalFullPath the chained query asks for, and uses those values as sources
                    // in place of the query URI.
                    var list = PreResult.ContentInfoList.Values.Select(values => values[0]).ToList();
                    if (Info.Sql is SqlCopyTo sql)
                    {
                        sql.Uri = null;
                        sql.Sources = list;
                    }
                }

                Info.Provider.CopyTo(Info.Sql as SqlCopyTo, this, Info.RequestInfo);

                return true;
            }
            catch (Exception e)
            {
                // Provider errors, including an empty value list above, are reported through
                // SendException and yield false.
                SendException(ref e);
            }
            return false;

        }
        #endregion Public Methods
    }
}
