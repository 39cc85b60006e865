/*
 * Base view plugin for app views of flexible size. It logs each lifecycle call and forwards most
 * of them to ViewPluginBase. When created with a unit size of zero width and nonzero height, it
 * records that height as the parent height. CalculateImageSize then scales an image's pixel size
 * to that height, or to the current view height, keeping the aspect ratio.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.ViewPlugin.Common;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using EnumTextAlignment = Tizen.NUI.HorizontalAlignment;
using SelectedType = System.Int32;

namespace Tizen.TV.Service.ViewPlugin
{
    internal class VPAppsFlexibleViewBase : ViewPluginBase
    {
        public readonly static string CLASS_ID = "VPAppsFlexibleViewBase";
        public readonly static string DOXYGEN = "Base";

        protected ResourceManager b = null;
        /// <summary>
        /// Default 26x26 units; its height is the reference height in CalculateImageSize when no
        /// parent height is set, and each successful calculation overwrites it.
        /// </summary>
        protected UnitSize viewSize = new UnitSize(26, 26);
        /// <summary>
        /// Zero means no parent height has been recorded.
        /// </summary>
        protected int parentHeight = 0;

        public VPAppsFlexibleViewBase(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC("");
            b = ResourceManager.GetInstance();
        }

        public override string Doxygen()
        {
            return DOXYGEN;
        }

        /// <summary>
        /// Matches the allocator shape used for registration and always creates the instance under
        /// this class's own CLASS_ID.
        /// </summary>
        public static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : %s1 %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, instanceId, CLASS_ID);
            return new VPAppsFlexibleViewBase(parent, VPAppsFlexibleViewBase.CLASS_ID, instanceId);
        }

        public override void Create(Tizen.TV.FLUX.FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
            base.Create(myView, entity);

            // Only a view with a fixed height and zero width sets parentHeight; any other size
            // leaves the previous value, initially 0, in place.
            if (myView.UnitSize.Width == 0 && myView.UnitSize.Height != 0)
            {
                parentHeight = myView.UnitSize.Height;
            }
        }

        public override void Destroy()
        {
            FSLogger.DebugC("Destroy %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);

            base.Destroy();
        }

        /// <summary>
        /// Hide and Show only log and do not call the base implementation.
        /// </summary>
        public override void Hide()
        {
            FSLogger.DebugC("Hide %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
        }

        public override void Show()
        {
            FSLogger.DebugC("Show %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
            base.OnFocused(notifyEvent);
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);
        }

        public override void OnSelected()
        {
            // Unlike the other overrides, this calls the base before logging.
            base.OnSelected();
            FSLogger.DebugC("OnSelected %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);
        }

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update %s1 - %s2", 9999999L, 9999999L, 9999999L, 9999999L, 9999999L, ClassID, InstanceID);

            base.Update(entity);
        }

        public override UnitSize UnfocusedUnitSize()
        {
            // Falls back to 0x0 when no view has been attached yet.
            var unfocused_size = MyFluxView?.UnitSize ?? new UnitSize(0, 0);
            return unfocused_size;
        }

        /// <summary>
        /// By keeping the aspect ratio, calculate size of image; When the parent height is set, size of parent is used.
        /// </summary>
        public virtual UnitSize CalculateImageSize(string imagePath)
        {
            int width, height;
            SizeManager.GetInstance().GetImageSize(imagePath, out width, out height);

            // If the image height is 0, for example because the size lookup found nothing, the
            // previous viewSize is returned unchanged.
            if (height != 0)
            {
                if (parentHeight == 0)
                {
                    // With a 200x100 image and a view height of 26, the width is 200*26/100 = 52,
                    // giving 52x26; integer division truncates any fraction.
                    viewSize = new UnitSize(width * viewSize.Height / height, viewSize.Height);
                }
                else
                {
                    // With parentHeight 40 and a 300x200 image, the width is 300*40/200 = 60,
                    // giving 60x40.
                    viewSize = new UnitSize(width * parentHeight / height, parentHeight);
                }
            }

            return viewSize;
        }
    }
}
