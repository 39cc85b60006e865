namespace Tizen.TV.FLUX
{
    /// <summary>
    /// The screen capture the blur views draw from; an app sets it up once before its window shows blur views.
    /// </summary>
    public sealed class BlurCapture
    {
        public static BlurCapture Instance { get; } = new BlurCapture();

        private BlurCapture() { }

        public bool Initialized { get; private set; }

        public void Initialize()
        {
            Initialized = true;
        }
    }
}
