namespace Tizen.TV.Application
{
        /// <summary>
        /// The AppStateExtension class provides constants for the possible values of App state.
        /// Note - It is used by AulExtension.
        /// </summary>
        public enum AppStateExtension
        {
                /// <summary>
                /// Undefine.
                /// </summary>
                Undefined = 0,
                /// <summary>
                /// Launch.
                /// </summary>
                Launch = 1,
                /// <summary>
                /// Visible.
                /// </summary>
                Visible = 2,
                /// <summary>
                /// Backgroud.
                /// </summary>
                Backgroud = 3,
                /// <summary>
                /// Focus.
                /// </summary>
                Focus = 4,
            // Names the home presentation (072 with 011's src/CoBA) uses.
            VISIBLE = Visible,
            FOREGROUND = Focus,
            BACKGROUND = Backgroud,
        }
}
