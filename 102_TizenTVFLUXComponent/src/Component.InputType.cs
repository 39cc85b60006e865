namespace Tizen.TV.FLUX.Component
{
    public partial class Component
    {
        /// <summary>
        /// The input kinds of InputEnabler, as the ViewPlugin Home tiles (139) name them.
        /// </summary>
        public static class InputType
        {
            public const string Touch = "Touch";
            public const string Tap = "Tap";
        }

        /// <summary>
        /// Overflow option: Clip shows the whole text, cut at the box.
        /// </summary>
        public static class OverflowOptionType
        {
            public const int Clip = TextBox.OverFlowOption3;
        }
    }
}
