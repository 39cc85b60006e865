namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// This is the structure to determinate UI System.<br/>
    /// The UI is determinated by the elements and the layout operation of each element. <br/>
    /// And once created, it cannot be changed.
    /// </summary>
    public class TType2Preset : TType1Preset
    {
        /// <summary>
        /// Creates an instance
        /// </summary>
        public TType2Preset() : base()
        {
            Initialize();
        }

        /// <summary>
        /// The base constructor has already run, so body is built by now. This private method does
        /// not replace the base one; both run.
        /// </summary>
        private void Initialize()
        {
            if (body != null)
            {
                body.LayoutParam.Priority = 2;
            }
        }
    }
}
