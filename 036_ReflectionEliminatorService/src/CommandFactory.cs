/*
 * Maps a command name to a new ICommand: "Update" passes the data on, "Initialize" ignores it, and
 * any other name yields null.
 */
namespace ReflectionEliminatorService
{
    class CommandFactory
    {
        public static ICommand CreateCommand(string cmd, object data)
        {
            switch(cmd)
            {
                case "Update":
                    return new UpdateCommand(data);
                case "Initialize":
                    return new InitializeCommand();
            }

            return null;
        }
    }
}
