namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// A root layout's distance from each side of its layer, in units.
    /// </summary>
    public class Margin
    {
        public int LeftMargin { get; set; }

        public int RightMargin { get; set; }

        public int TopMargin { get; set; }

        public int BottomMargin { get; set; }
    }
}
