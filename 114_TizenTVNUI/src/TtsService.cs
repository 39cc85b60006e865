namespace Tizen.TV.NUI
{
    /// <summary>
    /// The speech of the TV controls (one for the process): Play hands a text to the speech
    /// engine. There is no engine on this machine, so the texts asked for are kept (Spoken, the
    /// last one in LastText) and nothing is heard.
    /// </summary>
    internal class TtsService
    {
        private static TtsService instance;
        private readonly global::System.Collections.Generic.List<string> spoken = new global::System.Collections.Generic.List<string>();

        public static TtsService GetInstance()
        {
            if (instance == null)
            {
                instance = new TtsService();
            }
            return instance;
        }

        public static TtsService Instance => GetInstance();

        public static void CleanUp()
        {
            instance = null;
        }

        public void Terminate() => CleanUp();

        public global::System.Collections.Generic.IReadOnlyList<string> Spoken => spoken;

        public string LastText => spoken.Count > 0 ? spoken[spoken.Count - 1] : null;

        public void Play(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                spoken.Add(text);
            }
        }

        public void Stop()
        {
        }
    }
}
