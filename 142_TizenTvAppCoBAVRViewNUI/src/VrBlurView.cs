/*
 * Holds a single blur view for the whole app in static fields. OnCreate builds it to fill its
 * parent with an alpha mask from the local image path. Add places it in a layout and remembers
 * that layout, Active and DeActive toggle the blur, and Destory releases the view. OnCreate must
 * run before Add, and Add must run before DeActive can take the view out of its parent.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class VrBlurView
    {
        private static Layout Parent;
        private static BlurView CurBlurView;

        public static void OnCreate()
        {
            CommLogger.Error("[PERFORMANCE_TEST] VrBlurView.OnCreate START");
            try
            {
                CurBlurView = new BlurView(BlurView.BlurViewType.Behind, BlurView.BlurViewStyle.BackgroundDark);
                CommLogger.Error("[BlurView] Create Blur view to parent!!");
                CurBlurView.LayoutParam = new LayoutItemParam
                {
                    WidthResizePolicy = ResizePolicyTypes.FillToParent,
                    HeightResizePolicy = ResizePolicyTypes.FillToParent
                };
                // The mask file name is joined to LocalImgPath by plain string concatenation, with
                // no separator added.
                CurBlurView.AlphaMaskUrl = XmlParse.Instance.LocalImgPath + "Alpha.png";
                CommLogger.Error(CurBlurView.AlphaMaskUrl);
                CurBlurView.Opacity = 1f;
            }
            catch (Exception e)
            {
                // If construction throws, CurBlurView keeps its earlier value. On a first call
                // that value is null, so Add and Active then do nothing.
                CommLogger.Error(e.Message);
            }

            CommLogger.Error("[PERFORMANCE_TEST] VrBlurView.OnCreate END");
        }

        public static void Add(Layout parent)
        {
            if (CurBlurView != null && parent != null)
            {
                CommLogger.Info("[BlurView] Add Blur view to parent!!");
                parent.Add(CurBlurView);
                Parent = parent;
            }
        }

        public static void Active()
        {
            try
            {
                CommLogger.Info("[BlurView] Blur View Active");
                CurBlurView?.Activate();
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }

        public static void DeActive()
        {
            try
            {
                CommLogger.Info("[BlurView] Blur View DeActive");
                CurBlurView?.Deactivate();
                // Removal uses the last layout passed to Add. Parent stays set afterwards and only
                // Add changes it.
                if (Parent != null)
                {
                    Parent.Remove(CurBlurView);
                    Parent.UpdateLayout();
                }
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }

        public static void Destory()
        {
            CommLogger.Info("[BlurView] Blur View Destory");
            // Passed by ref so the helper can reassign the field. Parent is left unchanged.
            DestroyUtility.DestroyView(ref CurBlurView);
        }

        public static BlurView GetBlurView()
        {
            return CurBlurView;
        }
    }
}
