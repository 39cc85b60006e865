using Tizen.TV.FLUX.Component;


namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// row 구분 Blank model class
    /// </summary>
    public class BlankInfo
    {
        /// <summary>
        /// Both layouts stay null until assigned, because the constructor sets nothing.
        /// </summary>
        public Layout leftBlankLayout;
        public Layout rightBlankLayout;

        public BlankInfo()
        {
        }

    }
}
