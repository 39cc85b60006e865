namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// Tags the ViewPlugin page (140) adds to a log line after its values (imported with
    /// `using static`): what changed, which process step, and why. Written from those callers.
    /// </summary>
    public static class LogTagName
    {
        public const string D_CHANGECONTEXT = "[ChangeContext]";
        public const string D_PROCESSINFO = "[ProcessInfo]";
        public const string D_REASONCODE = "[ReasonCode]";
    }
}
