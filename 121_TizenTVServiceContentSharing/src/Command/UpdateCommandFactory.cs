/*
 * Creates an UpdateCommand from the given info, with no checks and no chaining.
 */
namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class UpdateCommandFactory : ICommandFactory
    {
        public ICommand CreateCommand(CommandBasicInfo info)
        {
            ICommand command = new UpdateCommand(info);
            return command;
        }
    }
}
