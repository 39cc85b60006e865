/*
 * Creates a QueryCommand from the given info, with no checks and no chaining.
 */
namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class QueryCommandFactory : ICommandFactory
    {
        public ICommand CreateCommand(CommandBasicInfo info)
        {
            ICommand command = new QueryCommand(info);
            return command;
        }
    }
}
