/*
 * Builds the command chain for a copy request. When the source URI's query part parses to a list,
 * the result is a QueryCommand with a CopyToCommand as its successor, so the copy receives the
 * query's file paths; otherwise a lone CopyToCommand is returned. The copy runs on the source
 * provider when the target host equals the source's provider ID, and otherwise on a provider
 * fetched for the target host.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Provider;

namespace Tizen.TV.Service.ContentSharing.Command
{
    /// <summary>
    /// query next command
    /// copyTo next command
    /// </summary>
    internal class CopyToCommandFactory : ICommandFactory
    {
        public ICommand CreateCommand(CommandBasicInfo info)
        {
            if (info.Sql is SqlCopyTo sql)
            {
                bool extraQueryCommand = false;
                // The source host must be "localhost" or this provider's ID, or an
                // ArgumentException is thrown; a Uri that is not a SqlUri skips both this check
                // and the query chain.
                if (sql.Uri is SqlUri sqlUri)
                {
                    if (sqlUri.Host != "localhost" && sqlUri.Host != info.ConfigInfo.ContentProviderID)
                    {
                        throw new ArgumentException("[CoSS] Inavlid Source Host - [" + sqlUri.Host + "|" + info.ConfigInfo.ContentProviderID + "]");
                    }
                    List<string> queryList;
                    sqlUri.QueryToList(out queryList);
                    // Only a non-null list from QueryToList adds the query step.
                    extraQueryCommand = queryList != null;
                }

                if (extraQueryCommand)
                {
                    ICommand queryCommand = CreateQueryCommand(info);
                    ICommand copyToCommand = CreateCopyToCommand(info);
                    // Only the query command is returned to the caller; the copy can be reached
                    // only through SetSuccessor.
                    queryCommand.SetSuccessor(copyToCommand, false);
                    return queryCommand;
                }
                else
                {
                    ICommand copyCommand = CreateCopyToCommand(info);
                    return copyCommand;
                }
            }
            else
            {
                throw new ArgumentException("[CoSS] Inavlid CopyTo Request");
            }
        }

        /// <summary>
        /// Copies the session, listener, provider, request and configuration, but swaps the SQL for
        /// a query on the same URI that fetches only LocalFullPath, the value CopyToCommand later
        /// reads as its sources.
        /// </summary>
        private ICommand CreateQueryCommand(CommandBasicInfo info)
        {
            FSLogger.Info("[CoSS]");
            CommandBasicInfo newInfo = new CommandBasicInfo
            {
                Listener = info.Listener,
                Provider = info.Provider,
                SessionID = info.SessionID,
                RequestInfo = info.RequestInfo,
                ConfigInfo = info.ConfigInfo,
                Sql = new SqlQuery
                {
                    Uri = info.Sql.Uri,
                    ContentInfoKeyList = new List<string> { "LocalFullPath" }
                }
            };

            return new QueryCommand(newInfo);
        }

        private ICommand CreateCopyToCommand(CommandBasicInfo info)
        {
            FSLogger.Info("[CoSS]");

            if (info.Sql is SqlCopyTo sql)
            {
                SqlUri targetSqlUri = sql.TargetUri;

                // Example: with source provider ID "p1" and target host "p1", the incoming info is
                // reused unchanged. A target host of "p2" makes ContentProviderManager supply a
                // provider for "p2" with the target's user configuration, and the copy is issued
                // to that provider.
                bool localCopy = (info.ConfigInfo.ContentProviderID == targetSqlUri.Host);
                CommandBasicInfo newInfo = null;
                if (localCopy)
                {
                    newInfo = info;
                }
                else
                {
                    IContentProvider targetProvider = Singleton<ContentProviderManager>.GetInstance()
                        .Instance(targetSqlUri.Host, sql.TargetUserConfigurationInfo, info.SessionID);
                    newInfo = new CommandBasicInfo
                    {
                        Listener = info.Listener,
                        Provider = targetProvider,
                        SessionID = info.SessionID,
                        RequestInfo = info.RequestInfo,
                        ConfigInfo = sql.TargetUserConfigurationInfo,
                        Sql = info.Sql
                    };
                }

                FSLogger.Info("[CoSS] CopyTo - from:[" + info.ConfigInfo.ContentProviderID
                    + "] to:[" + targetSqlUri.Host + "]");

                return new CopyToCommand(newInfo);
            }
            else
            {
                throw new ArgumentException("[CoSS] Inavlid CopyTo Request - Wrong Target Info");
            }
        }
    }
}
