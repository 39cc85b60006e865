using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// Layer header element. TitleText is filled in through the parent's ITitleUpdate before each
    /// render.
    /// </summary>
    internal class ChLayerElement : Element
    {
        /// <summary>
        /// Variable: Component ctor Parameter
        /// </summary>
        public LiveTVParameter Param = null;    // parent layer component param

        public string TitleText = null;
        public bool UseSeperator = true;


        public ChLayerElement(Entity parent, LiveTVParameter param)
            : base(parent)
        {
            Param = param;
        }

        //
        // Description:
        //  - Do not get data in here because this function should be called quickly.
        //    Calling this function multiple times is a normal case. Any operation that has high cost for performance will degrade response time to user input.
        //    Get the data in constructor function of its component.
        //
        public override void Update()
        {
            var uiData = new UIDataPreviewLayer();

            // Parents that do not implement ITitleUpdate keep whatever TitleText was last set,
            // which may be null.
            ITitleUpdate parent = (this.Parent as ITitleUpdate);
            if(parent != null)
            {
                parent.UpdateTitleText();
            }

            uiData.useSeperator = UseSeperator;
            uiData.titleText = TitleText;

            UIJson = ResourcePreviewLayer.GeneratePreviewLayer(uiData);
        }
    }
}
