namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Information structure for state changed event.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public struct PowerStateChangedInfo
    {
        /// <summary>
        /// Next state.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public int nextState;
        /// <summary>
        /// Off type.
        /// </summary>
        /// <since_tizen>3</since_tizen>
        public int offType;
        /// <summary>
        /// Previous state.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public int prevState;
        /// <summary>
        /// Current state.
        /// </summary>
        /// <since_tizen>4</since_tizen>
        public int curState;
        /// <summary>
        /// Previous ambient mode.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        public int prevAmbientMode;
        /// <summary>
        /// Current ambient mode.
        /// </summary>
        /// <since_tizen>5</since_tizen>
        public int curAmbientMode;
    }
}
