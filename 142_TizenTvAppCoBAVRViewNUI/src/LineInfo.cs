using Tizen.TV.FLUX.Component;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// row 구분선 model class
    /// </summary>
    public class LineInfo
    {
        /// <summary>
        /// Stays null until assigned, because the constructor sets nothing.
        /// </summary>
        public Divider divider;

        public LineInfo()
        {
        }


    }
}
