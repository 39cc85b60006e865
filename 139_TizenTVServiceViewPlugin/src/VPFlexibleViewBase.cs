using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    /// <summary>
    /// Base for tiles whose width follows the image's aspect ratio at a given height.
    /// </summary>
    internal class VPFlexibleViewBase : VPViewBase
    {
        /// <summary>
        /// Constant member to represent the Class ID of ViewPlugin
        /// </summary>
        public static readonly string CLASS_ID = "VPFlexibleViewBase";

        /// <summary>
        /// Constant member to describe ViewPlugin
        /// </summary>
        public static readonly string DOXYGEN = "Base";

        /// <summary>
        /// Default 26x26; its height is the reference used when the parent height is 0.
        /// </summary>
        protected UnitSize viewSize = new UnitSize(26, 26);

        /// <summary>
        /// Construct
        /// </summary>
        /// <param name="parent">Parent ViewPluginFullHomeTiles for ViewPlugin</param>
        /// <param name="classId">ViewPlugin Class Id</param>
        /// <param name="instanceId">ViewPlugin Instance Id</param>
        public VPFlexibleViewBase(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            CoBA.Common.FSLogger.Debug("");
        }

        /// <summary>
        /// describe ViewPlugin
        /// </summary>
        /// <returns>Doxygen member variable</returns>
        public override string Doxygen()
        {
            return DOXYGEN;
        }

        // Calculate Width with Aspect Ratio
        public virtual UnitSize CalculateImageSize(string imagePath)
        {
            int width = 0;
            int height = 0;
            SizeManager.GetInstance().GetImageSize(imagePath, out width, out height);
            // Zero height (image size unavailable) keeps the previous viewSize rather than
            // dividing by zero.
            if (height != 0)
            {
                if (ParentHeight == 0)
                {
                    // Integer division truncates: a 400x300 image at height 26 gives 400*26/300 =
                    // 34.
                    viewSize = new UnitSize(width * viewSize.Height / height, viewSize.Height);
                }
                else
                {
                    // Rounded up here, unlike the branch above: 400x300 at parent height 26 gives
                    // ceil(34.67) = 35.
                    viewSize = new UnitSize((int)global::System.Math.Ceiling((double)width * ParentHeight / height), ParentHeight);
                }
            }
            return viewSize;
        }
    }
}
