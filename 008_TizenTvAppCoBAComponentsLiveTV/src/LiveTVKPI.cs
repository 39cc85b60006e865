namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// What a Live TV tile reports as its content: its kind, and the source it switches to.
    /// </summary>
    public static class LiveTVKPI
    {
        public static string ContentType(ParamSource source)
        {
            return source == ParamSource.TVPlus ? "tvplus" : "livetv";
        }

        public static string ContentInfo(ParamSource source, int hdmiPort, int mbrIndex)
        {
            return LiveTVUtil.GetLiveTVSourceID(source, hdmiPort, mbrIndex);
        }
    }
}
