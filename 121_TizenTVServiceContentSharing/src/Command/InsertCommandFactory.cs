/*
 * Creates an InsertCommand from the given info, with no checks and no chaining.
 */
namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class InsertCommandFactory : ICommandFactory
    {
        public ICommand CreateCommand(CommandBasicInfo info)
        {
            ICommand command = new InsertCommand(info);
            return command;
        }
    }
}
