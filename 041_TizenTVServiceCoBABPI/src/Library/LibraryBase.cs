/*
 * Abstracts timers behind the BPI library. LibraryBase.GetTimer makes a timer for an interval in
 * milliseconds, and the ITimer set with SetHandler receives the OnTimer calls.
 */
namespace Tizen.TV.Service.CoBA.BPI.Library
{
    public interface ITimer
    {
        bool OnTimer();
    }

    public abstract class CSTimer
    {
        /// <summary>
        /// The caller-info attributes fill in the calling member, file and line automatically, so
        /// callers pass no arguments.
        /// </summary>
        public abstract void Start([System.Runtime.CompilerServices.CallerMemberName] string memberName = "",[System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = "", [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0);
        public abstract void Stop(bool sync = true);
        public abstract void SetHandler(ITimer timer);
        public abstract void Delete();
    }

    public abstract class LibraryBase
    {
        public abstract CSTimer GetTimer(uint ms);
    }
}
