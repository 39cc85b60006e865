// Stand-in for the Tizen platform's listened indicator style (NotificationEventArgs.IndicatorStyleArgs): the
// notifications stand-in posts no indicator style, so GetStyle gives none.
namespace Tizen.Applications.NotificationEventListener
{
    public partial class NotificationEventArgs
    {
        public sealed class IndicatorStyleArgs : StyleArgs
        {
            public string SubText { get; internal set; }
        }
    }
}
