/*
 * Creates a DeleteCommand from the given info, with no checks and no chaining.
 */
namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class DeleteCommandFactory : ICommandFactory
    {
        public ICommand CreateCommand(CommandBasicInfo info)
        {
            ICommand command = new DeleteCommand(info);
            return command;
        }
    }
}
