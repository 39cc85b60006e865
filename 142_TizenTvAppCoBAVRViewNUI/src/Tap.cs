/*
 * Wraps a single-tap gesture detector that sends each detection to the one handler given at
 * construction. Views can be attached directly, or a named vertical box layout can be created
 * under a parent at a given position and size, stored in a list and attached. Dispose unhooks the
 * handler, detaches everything, disposes the detector and destroys the created layouts. After
 * Dispose, Attach and Detach on plain views do nothing, while the named overload still creates,
 * parents and stores a layout.
 */
using System.Collections.Generic;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class TapArea
    {
        public string name;
        public Layout tapLayout;
    }

    class Tap
    {
        protected List<TapArea> tapAreaList = null;
        private TapGestureDetector tapDetector = null;
        private DaliEventHandler<object, TapGestureDetector.DetectedEventArgs> detected;

        public Tap(DaliEventHandler<object, TapGestureDetector.DetectedEventArgs> func)
        {
            if (tapDetector == null)
            {
                CommLogger.Error("[TAP]: Tap");
                // Passing 1 to the constructor means a single tap is needed for each detection.
                tapDetector = new TapGestureDetector(1);
                tapDetector.Detected += func;
                // The handler is kept so that Dispose can unsubscribe this same delegate.
                detected = func;
                tapAreaList = new List<TapArea>();
            }
        }

        public void Dispose()
        {
            if (tapDetector != null)
            {
                CommLogger.Error("[TAP]: Tap Dispose");
                // Layouts made by the named Attach overload are owned here and destroyed. Views
                // attached directly are only detached by DetachAll, not destroyed.
                foreach (var obj in tapAreaList)
                {
                    if (obj != null)
                    {
                        DestroyUtility.DestroyView(ref obj.tapLayout);
                    }
                }
                tapDetector.Detected -= detected;
                tapDetector.DetachAll();
                tapDetector.Dispose();
                tapDetector = null;
            }
        }

        public void Attach(View obj)
        {
            if (tapDetector != null && obj != null)
            {
                CommLogger.Error("[TAP]: Attach");
                tapDetector.Attach(obj);
            }
        }

        public void Detach(View obj)
        {
            if (tapDetector != null && obj != null)
            {
                CommLogger.Error("[TAP]: Detach");
                tapDetector.Detach(obj);
            }
        }

        Layout CreateLayout(View parent, int x, int y, int width, int height, string name = "")
        {
            var layout = new Layout(LayoutTypes.VboxLayout)
            {
                Name = name,
                UnitSize = new Tizen.TV.FLUX.UnitSize(width, height),
                UnitPosition = new Tizen.TV.FLUX.UnitPosition(x, y)
            };
            // With zero gap and horizontal centering, any children stack flush down the tap area's
            // middle.
            layout.LayoutParam.ItemGap = 0;
            layout.LayoutParam.Align = Aligns.HorizontalCenter;
            parent.Add(layout);
            return layout;
        }

        public void Attach(View parent, string name, int x, int y, int w, int h)
        {
            CommLogger.Error("[TAP]: Attach");
            TapArea tapArea = new TapArea
            {
                name = name,
                tapLayout = CreateLayout(parent, x, y, w, h, name)
            };
            // The null-conditional calls keep this overload from throwing on the detector after
            // Dispose, but the layout is still created and added to the parent.
            tapAreaList?.Add(tapArea);
            tapDetector?.Attach(tapArea.tapLayout);
        }
    }
}
