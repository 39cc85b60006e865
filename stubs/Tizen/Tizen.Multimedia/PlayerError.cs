// Stand-in for Tizen.Multimedia.PlayerError: the errors a player reports.
namespace Tizen.Multimedia
{
    public enum PlayerError
    {
        None = 0,
        InvalidOperation,
        ConnectionFailed,
        NotSupportedFile,
    }
}
