using System;
using System.ComponentModel;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// <summary>
    /// This is a per-frame callback that animates a scroll position and writes it into a
    /// container's X through the Bake calls. It also updates item geometry and opacity without
    /// allocating per frame.
    /// </summary>
    internal class FrameRenderCallbackRT : FrameUpdateCallbackInterface
    {
        public bool PauseRender { get; set; } = false;
        private bool moveStart = false;
        internal string Name { get; set; } = null;
        public SPosition scrollPosition;
        private int posBaseline = 0;
        // prevent garbage creation
        private Vector3 vUpdateScale = new Vector3();
        private Vector4 vUpdateColor = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
        private Vector3 vUpdateComponentDiffPrePos = new Vector3();
        private Vector3 vUpdateComponentDiffPreSize = new Vector3();
        private Vector3 vUpdateComponentRectPos = new Vector3();
        private Vector3 vUpdateComponentRectSize = new Vector3();
        private Vector3 vUpdateComponentRectScale = new Vector3(1.0f, 1.0f, 1.0f);
        public System.Action<int> ProcessScroll = null;
        public System.Func<bool> ProcessRenderer = null;
        public System.Action FinishDelegator = null;

        /// <summary>
        /// system will set this ContainerID before invoking processAnimation
        /// </summary>
        public uint? ContainerID { get; set; }
        /// <summary>
        /// [app can control]
        /// set at once, set current position to new value
        /// </summary>
        public int PositionBaseline
        {
            get
            {
                return posBaseline;
            }
            set
            {
                // Keeps the current offset from the baseline, so the scroll stays in the same
                // place relative to the new baseline. For example, with curr at 150 and baseline
                // at 100, setting the baseline to 40 gives a current position of 90, since 40 +
                // 50 = 90.
                int gap = scrollPosition.curr - posBaseline;
                posBaseline = value;
                SetCurrent(posBaseline + gap);
            }
        }

        public FrameRenderCallbackRT()
        {
            scrollPosition = NewPosition;
        }
        /// <summary>
        /// This function is to initialize position, destination value and curvature.
        /// This functin will make OnUpdate work.
        /// </summary>
        /// <param name="pos">start position which would be current position value.</param>
        public void SetCurrent(int pos)
        {
            // Source, current and destination are set equal so no animation is running. bUpdate
            // then forces the next frame to apply the new value.
            scrollPosition.sour = scrollPosition.curr = scrollPosition.dest = pos;
            FluxExLogger.DebugP("[%s1] Set new Position to [%d1]", d1: scrollPosition.curr, s1: Name);
            bUpdate = true;
        }

        /// <summary>
        /// Spring linear interpolation based animation.
        /// </summary>
        /// <param name="from">start point</param>
        /// <param name="to">destination point</param>
        /// <param name="moveDuration">progress duration</param>
        /// <param name="type">animation will be spring like effect</param>
        public void UpdateDestination(int from, int to, int moveDuration = 1000, CurveType type = CurveType.Normal)
        {
            scrollPosition.sour = from;
            scrollPosition.dest = to;
            scrollPosition.ratio.SetDuration(moveDuration, type);
            // This marks that FinishDelegator should fire once when this move completes;
            // SetCurrent does not set it.
            moveStart = true;
        }
        bool bUpdate = false;
        Vector3 vOnUpdatePrePos = new Vector3();

        /// <summary>
        /// System will call this method repeatedly, system callback is callback based(asynchronous), Callback method is invoked by mainloop.
        /// This method is invoked on MainThread, no need for synchronization.
        /// </summary>
        public override void OnUpdate(float elapsedSeconds)
        {
            if (PauseRender == true)
                return;
            // When ProcessRenderer returns false, the whole frame is skipped, including the scroll
            // step. A null renderer or a true result both continue.
            var bMoveContinue = ProcessRenderer?.Invoke();
            if (bMoveContinue == false)
            {
                return;
            }
            // ProcessScroll receives the position from before this frame's curve step.
            ProcessScroll?.Invoke(scrollPosition.curr);
            float progress = CurveFunction.CurrentProgress(ref scrollPosition.ratio);
            // A progress value very close to 1 counts as done, so the final frame snaps exactly to
            // dest instead of stopping at an interpolated value just short of it.
            if (progress >= 0 && progress < 0.999999f)
            {
                scrollPosition.curr = (int)(CurveFunction.CalculateCurrentFloatFixed(scrollPosition.sour, scrollPosition.dest, progress, scrollPosition.ratio.curveType));
                bUpdate = true;
            }
            else
            {
                scrollPosition.curr = scrollPosition.dest;
                scrollPosition.ratio.SetDone();
                if (moveStart == true)
                {
                    // This fires only once per UpdateDestination, even though the done branch runs
                    // on every idle frame.
                    FinishDelegator?.Invoke();
                    moveStart = false;
                    bUpdate = true;
                }
            }

            // The position is written only when something changed and a container is set; without
            // a ContainerID, bUpdate stays true until one is assigned.
            if (bUpdate == true && ContainerID != null)
            {
                // container is not owner of main transform, Tweeening module handle main transform, so cache to tempory position
                GetPosition(ContainerID.Value, vOnUpdatePrePos);
                // Only X is compared and changed; Y and Z keep whatever the container already has.
                float delta = Math.Abs((float)scrollPosition.curr - vOnUpdatePrePos.X);
                if (delta != 0)
                {
                    FluxExLogger.DebugP("[%s1] Apply position to [%d1] delta [%f1]", d1: scrollPosition.curr, s1: Name, f1: delta);
                    vOnUpdatePrePos.X = scrollPosition.curr;
                    BakePosition(ContainerID.Value, vOnUpdatePrePos);
                }
                bUpdate = false;
            }

        }

        /// <summary>
        /// This function is to update render component's position and scale by the item's layout info.
        /// When item layout is changed, component needs to be updated by the new layout.
        /// 
        /// </summary>
        /// <param name="componentID"></param>
        /// <param name="newRect">new item layout</param>
        /// <param name="scale">new scale factor for focus, if it is no zero value.</param>
        public void UpdateComponentRect(uint componentID, NListItemRect newRect, float scale = 0)
        {
            GetPositionAndSize(componentID, vUpdateComponentRectPos, vUpdateComponentRectSize);
            // The comparison is exact floating-point equality; when nothing changed, the method
            // returns before baking, and the scale is also left untouched in that case.
            if (vUpdateComponentRectPos.X == newRect.X
                && vUpdateComponentRectPos.Y == newRect.Y
                && vUpdateComponentRectSize.Width == newRect.Width
                && vUpdateComponentRectSize.Height == newRect.Height
                )
                return;
            vUpdateComponentRectPos.X = newRect.X;
            vUpdateComponentRectPos.Y = newRect.Y;
            vUpdateComponentRectSize.X = newRect.Width;
            vUpdateComponentRectSize.Y = newRect.Height;
            BakePosition(componentID, vUpdateComponentRectPos);
            BakeSize(componentID, vUpdateComponentRectSize);
            // A scale of 0 means "leave the scale as it is", not "shrink to nothing".
            if (scale != 0)
            {
                vUpdateComponentRectScale.X = vUpdateComponentRectScale.Y = scale;
                vUpdateComponentRectScale.Z = 1;
                BakeScale(componentID, vUpdateComponentRectScale);
            }
        }

        /// <summary>
        /// backup compare
        /// https://docs.microsoft.com/en-us/dotnet/framework/performance/guidelines-for-boxing-and-unboxing
        /// </summary>
        private bool CompareVector(Vector3 v1, Vector3 v2)
        {
            return ((v1.X == v2.X) && (v1.Y == v2.Y) && (v1.Z == v2.Z));
        }

        /// <summary>
        /// This function is to update render component's property.
        /// When item is changed, ex) focus and unfocus, component needs to be updated by the new property.
        /// </summary>
        /// <param name="componentID"></param>
        /// <param name="pos">Baking position</param>
        /// <param name="size">Baking size. If it is null, the component will be ignored.</param>
        /// <param name="scale">scale factor for focus, if it is no zero value.</param>
        /// <param name="opacity">opacity. set it when text component is enabled.</param>
        public bool UpdateComponentProperty(uint componentID, Vector3 pos, Vector3 size = null, float scale = 1.0f, float opacity = 1.0f)
        {
            bool bItemUpdateResult = true;
            GetPositionAndSize(componentID, vUpdateComponentRectPos, vUpdateComponentRectSize);
            // Bake is called only on a change, but the result reflects only the last bake
            // attempted, and it stays true if nothing needed baking.
            if (!CompareVector(vUpdateComponentRectPos, pos))
            {
                bItemUpdateResult = BakePosition(componentID, pos);
            }
            if (size != null)
            {
                if (!CompareVector(vUpdateComponentRectSize, size))
                {
                    bItemUpdateResult = BakeSize(componentID, size);
                }
            }

            GetScale(componentID, vUpdateComponentRectScale);
            // Here too, a scale of 0 skips the scale update. X and Y are scaled uniformly, while Z
            // stays at 1.
            if (scale != 0)
            {
                vUpdateScale.X = vUpdateScale.Y = scale;
                vUpdateScale.Z = 1;
                if (!CompareVector(vUpdateComponentRectScale, vUpdateScale))
                {
                    bItemUpdateResult = BakeScale(componentID, vUpdateScale);
                }
            }
            vUpdateColor.A = opacity;
            // The colour is always baked with RGB at 1, so any tint on the component is reset;
            // only the alpha varies.
            BakeColor(componentID, vUpdateColor);
            return bItemUpdateResult;
        }

        /// <summary>
        /// This function is to update render component's size.
        /// When item layout is changed, component needs to be updated by the new layout.
        /// 
        /// </summary>
        /// <param name="componentID"></param>
        /// <param name="size">new size</param>
        public void UpdateSize(uint componentID, Vector3 size)
        {
            BakeSize(componentID, size);
        }

        /// <summary>
        /// This function is to update render component's position.
        /// When item layout is changed, component needs to be updated by the new layout.
        /// 
        /// </summary>
        /// <param name="componentID"></param>
        /// <param name="pos">new position</param>
        public bool UpdatePosition(uint componentID, Vector3 pos)
        {
            return BakePosition(componentID, pos);
        }

        /// <summary>
        /// This function is to update render component's pos and size which based on baked layout values.
        /// </summary>
        /// <param name="componentID"></param>
        /// <param name="diff">Pos and size diff</param>
        public void UpdateComponentDiff(uint componentID, NListItemRect diff)
        {
            // The diff is added to the current baked values, so applying the same diff twice moves
            // and resizes the component twice.
            GetPositionAndSize(componentID, vUpdateComponentDiffPrePos, vUpdateComponentDiffPreSize);
            vUpdateComponentDiffPrePos.X += diff.X;
            vUpdateComponentDiffPrePos.Y += diff.Y;
            vUpdateComponentDiffPrePos.Z = 0;
            BakePosition(componentID, vUpdateComponentDiffPrePos);
            vUpdateComponentDiffPreSize.X += diff.Width;
            vUpdateComponentDiffPreSize.Y += diff.Height;
            vUpdateComponentDiffPreSize.Z = 0;
            BakeSize(componentID, vUpdateComponentDiffPreSize);
        }

        private SPosition NewPosition
        {
            get
            {
                SPosition updated;
                updated = new SPosition();
                // The duration is 0, so the first OnUpdate treats the position as already arrived
                // at 0.
                updated.Set(0, 0);
                updated.curr = 0;
                updated.ratio.SetDuration(0, CurveType.Normal);
                return updated;
            }
        }
    }
}
