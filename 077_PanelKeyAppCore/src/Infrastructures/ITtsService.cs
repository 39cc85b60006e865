/*
 * Speaks the given text aloud and can stop speech in progress.
 */
namespace PanelKeyApp.Core.Infrastructures
{
    public interface ITtsService
    {
        void Read(string text);
        void Stop();
    }
}
