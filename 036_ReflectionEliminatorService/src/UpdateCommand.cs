/*
 * Command built for "Update". It ignores its data, and Execute returns at once.
 */
namespace ReflectionEliminatorService
{
    public class UpdateCommand : ICommand
    {
        public UpdateCommand(object data)
        {

        }

        public void Execute()
        {

        }
    }
}
