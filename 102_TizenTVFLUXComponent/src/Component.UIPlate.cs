namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// The plate a tile-like component shows under itself while focused (commonUIplate): made by
    /// CreateCommonUIPlate, added and removed by the component, which records it in
    /// commonUIplateAdded.
    /// </summary>
    public partial class Component
    {
        internal UIPlate commonUIplate;
        internal bool commonUIplateAdded;

        /// <summary>
        /// Whether the component plays the default motion when it is selected.
        /// </summary>
        public bool DefaultSelectMotionEnabled { get; set; }

        /// <summary>
        /// Makes the component's rounded plate (not yet added), unless it has one.
        /// </summary>
        internal void CreateCommonUIPlate()
        {
            if (commonUIplate == null)
            {
                commonUIplate = new UIPlate("I_UIPlateRoundRect", false);
                commonUIplateAdded = false;
            }
        }
    }
}
