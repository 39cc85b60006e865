/*
 * Declares a command contract that can be chained to a successor and handed an earlier
 * RequestDoneEventArgs result, plus a factory that builds commands from CommandBasicInfo.
 */
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Tizen.TV.Service.ContentSharing.Command
{
    /// <summary>
    /// Tells Execute whether to run the command's own action or pass on to its successor.
    /// </summary>
    internal enum ActionType
    {
        None = 0,
        Execute,
        Successor,
    }

    internal interface ICommand
    {
        bool IsDone();
        bool IsExpired();
        void SetSuccessor(ICommand successor, bool sendEventFlag = false);
        void PropagatePreResult(RequestDoneEventArgs preResult);
        bool Execute( ActionType action = ActionType.None);
        void Dispose();
    }

    internal interface ICommandFactory
    {
        ICommand CreateCommand(CommandBasicInfo info);
    }
}
