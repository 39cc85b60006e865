/*
 * Creates a RefreshCommand from the given info, with no checks and no chaining.
 */
namespace Tizen.TV.Service.ContentSharing.Command
{
    internal class RefreshCommandFactory : ICommandFactory
    {
        public ICommand CreateCommand(CommandBasicInfo info)
        {
            ICommand command = new RefreshCommand(info);
            return command;
        }
    }
}
