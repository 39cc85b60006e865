/*
 * Unit of work that CommandMgr dequeues and runs through Execute.
 */
namespace ReflectionEliminatorService
{
    public interface ICommand
    {
        void Execute();
    }
}
