/*
 * Keeps one group title view pinned over the group that owns the attach item in a scrollable
 * layout, and changes its text, width and horizontal position as that group changes. AttachTo is
 * the entry point: when the attach item's group differs from GroupIndex it refreshes the text,
 * records the new group, then always runs UpdateTitleGeometry. The geometry step either spans the
 * full viewport or sizes the title to the rest of the group and places it, animating the move once
 * a first placement has been made. The focus, fade and visibility helpers keep the title's bottom
 * edge or opacity consistent across state changes, and Dispose releases the three animation
 * players and the view.
 */
using System;
using System.Collections.Generic;
using FluxColor = Tizen.NUI.Color;

namespace Tizen.TV.FLUX.Component
{
    internal class AttachTitle
    {
        /// <summary>
        /// -1 means no group is attached yet; Reset restores it so the next AttachTo treats any
        /// group as a change.
        /// </summary>
        public int GroupIndex { get; private set; } = -1;
        /// <summary>
        /// Set after the first geometry pass; until then a position change is applied directly
        /// instead of animated, since beforeX would only be the view's starting position.
        /// </summary>
        private bool posInitialized = false;
        private readonly ScrollableLayoutManager layout;        
        /// <summary>
        /// Only title is checked for null; layout is stored as given and is dereferenced later in
        /// the geometry and Y calculations.
        /// </summary>
        public AttachTitle(Component title, ScrollableLayoutManager layout)
        {
            if(title == null)
            {
                throw new ArgumentNullException("Title view is null !!");
            }
            title.Name = "AttachedTitle";
            TitleView = title;
            this.layout = layout;
        }

        public void Dispose()
        {
            DestroyUtility.DestroyFluxAnimationPlayer(ref fadeOutAni);
            DestroyUtility.DestroyFluxAnimationPlayer(ref fadeInAni);
            DestroyUtility.DestroyFluxAnimationPlayer(ref positionAni);
            // Copied into a local because DestroyView takes a ref argument and a property cannot
            // be passed by ref; the TitleView property keeps its reference.
            Component titleView = TitleView;
            DestroyUtility.DestroyView(ref titleView);
        }

        public Component TitleView { get; private set; }

        public class GroupChangedEventArgs:EventArgs
        {
            public int CurrentGroupIndex;
            public int NextGroupIndex;
        }        

        public event EventHandler<GroupChangedEventArgs> GroupChanged
        {
            add
            {
                groupChangedEventHandler += value;
            }
            remove
            {
                groupChangedEventHandler -= value;
            }
        }

        private FluxAnimationPlayer fadeInAni;
        private FluxAnimationPlayer fadeOutAni;
        private EventHandler<GroupChangedEventArgs> groupChangedEventHandler;
        private FluxAnimationPlayer positionAni;
        internal void AttachTo(ScrollableItem attachItem, ScrollableItem focusedItem, Bridge bridge, ScrollableInfo info, bool flagAni = false)
        {
            if(attachItem == null || bridge == null)
            {
                return;
            }

            FluxLogger.Info($"[{TitleView.ID}] Attach GroupIndex: {GroupIndex} => {attachItem.GroupIndex},{attachItem.ItemIndex}");

            // Read on every call from the bridge's title properties under the "ShowOnlyFocused"
            // key.
            bool titleShowOnlyFocused = bridge.IsGroupTitleShowOnlyFocused(attachItem.GroupIndex);

            if ( GroupIndex != attachItem.GroupIndex)
            {
                // In show-only-focused mode the text follows the focused item's group when there
                // is one, and no GroupChanged is raised.
                if (titleShowOnlyFocused)
                {
                    UpdateTitleText(focusedItem != null ? focusedItem.GroupIndex : attachItem.GroupIndex, bridge);
                }
                else
                {
                    // Raised before GroupIndex is updated, so handlers see the old group in
                    // CurrentGroupIndex, for example -1 on the first attach.
                    GroupChangedEventArgs eventArgs = new GroupChangedEventArgs { CurrentGroupIndex = GroupIndex, NextGroupIndex = attachItem.GroupIndex };

                    groupChangedEventHandler?.Invoke(this, eventArgs);
                    UpdateTitleText(attachItem.GroupIndex, bridge);
                }
                GroupIndex = attachItem.GroupIndex;
            }

            // Runs even when the group is unchanged, because the attach item's rect moves as the
            // content scrolls.
            UpdateTitleGeometry(attachItem, focusedItem, bridge, info, titleShowOnlyFocused,flagAni);
        }

        /// <summary>
        /// Text comes from the first source that applies: a "Text" entry in the property map, which
        /// applies the whole map to a TextBox title; then a non-empty GetTitleText string;
        /// otherwise the bridge binds the view itself. In the first two cases a title that is not a
        /// TextBox is left unchanged.
        /// </summary>
        internal void UpdateTitleText(int groupIndex, Bridge bridge)
        {
            if (bridge == null)
            {
                return;
            }
            Dictionary<string, object> dic = new Dictionary<string, object>();
            bridge.GetTitleTextProperty(groupIndex, dic);

            if (dic.TryGetValue("Text", out object value))
            {
                if(TitleView is TextBox textBoxTitle)
                {
                    textBoxTitle.SetProperty(dic);
                }
                
            }
            else
            {
                string title = bridge.GetTitleText(groupIndex);

                if (!string.IsNullOrEmpty(title))
                {
                    if (TitleView is TextBox textBoxTitle)
                    {
                        textBoxTitle.Text = title;
                    }
                }
                else
                {
                    bridge.OnBindGroupTitle(TitleView, groupIndex);
                }
            }
        }

        internal void Reset()
        {
            GroupIndex = -1;
        }


        private void UpdateTitleGeometry(ScrollableItem attachItem, ScrollableItem focusedItem, Bridge bridge, ScrollableInfo info, bool titleShowOnlyFocused, bool flagAni)
        {
            if (attachItem == null || bridge == null || info == null)
            {
                return;
            }

            // Full-width title starting at the start padding, or ending at the end padding in RTL.
            if (titleShowOnlyFocused || bridge.GetGroupCount() == 1)
            {
                TitleView.SizeWidth = info.Size2D.Width;
                if (layout.UIDirection == UIDirection.Ltr)
                {
                    TitleView.PositionX = info.Padding.Start;
                }
                else
                {
                    // Example in RTL: width 1920 and end padding 60 give a 1920-wide title with
                    // PositionX = 1920 - 60 - 1920 = -60.
                    TitleView.PositionX = info.Size2D.Width - info.Padding.End - TitleView.SizeWidth;
                }
            }
            else
            {
                // Records the leading edge, the left edge in LTR and the right edge in RTL, to
                // match how afterX is measured.
                float beforeX = layout.UIDirection == UIDirection.Ltr ? TitleView.PositionX : TitleView.PositionX + TitleView.SizeWidth;

                // The last group, when looping is off, gets the full width.
                if (GroupIndex == (bridge.GetGroupCount() - 1) && !layout.LoopEnabled)
                {
                    TitleView.SizeWidth = info.Size2D.Width;
                }
                else
                {
                    float focusGap = 0;

                    if (focusedItem != null && focusedItem.GroupIndex == GroupIndex)
                    {
                        // Extra width of the focused item's rect over its view, which is the
                        // growth from focus scaling, counted only when focus is in this group.
                        focusGap = focusedItem.Rect.Width - focusedItem.ItemView.SizeWidth;
                    }

                    if (attachItem.ItemIndex != 0)
                    {
                        // When the attach item is not the group's first item, the distance from
                        // the start padding to the attach item is added so the title reaches back
                        // to the side.
                        focusGap += layout.UIDirection == UIDirection.Ltr ? attachItem.Rect.X - info.Padding.Start : info.Size2D.Width - info.Padding.End - attachItem.Rect.Right();
                    }

                    // Width is (item width + column gap) times the items from the attach index to
                    // the group's end, plus the gap, capped at the viewport width. Example: item
                    // 200, gap 20, 10 items, attach index 3 gives 220 × 7 = 1540 plus focusGap.
                    TitleView.SizeWidth = Math.Min(((attachItem.ItemView.SizeWidth + info.ColumnGap) * (bridge.GetItemCount(attachItem.GroupIndex) - attachItem.ItemIndex) + focusGap), info.Size2D.Width);
                }
                // Refreshes layout so the new SizeWidth is applied before the RTL position, which
                // subtracts it, is computed.
                TitleView.UpdateLayout();

                float afterX;

                if (layout.UIDirection == UIDirection.Ltr)
                {
                    // ShouldFixedAtSide pins the title to the padding edge; otherwise it follows
                    // the attach item.
                    afterX = ShouldFixedAtSide(attachItem, info) ? info.Padding.Start : attachItem.Rect.X;
                }
                else
                {
                    afterX = ShouldFixedAtSide(attachItem, info) ? info.Size2D.Width - info.Padding.End : attachItem.Rect.Right();
                }
                
                // Any running position animation is stopped at its final value before a new target
                // is set.
                positionAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);

                // Animates only when asked, after the first placement, and when the edge actually
                // moves.
                if (flagAni && posInitialized && !afterX.Equals(beforeX))
                {
                    if (positionAni == null)
                    {
                        positionAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
                    }

                    // Uses the scroll animation's timing so the title moves together with the
                    // content.
                    layout.GetScrollAnimationProperty(out int scrollTime, out Tizen.NUI.AlphaFunction scrollCurve);

                    if (!layout.IsScrolling())
                    {
                        // use the default time and curve when the view is not scrolling
                        scrollTime = 300;
                        scrollCurve = CurveValues.BasicCurve;
                    }

                    // In RTL afterX is the right edge, so the width is subtracted to get
                    // PositionX.
                    positionAni.AnimateTo(TitleView, "PositionX", layout.UIDirection == UIDirection.Ltr ? afterX : afterX - TitleView.SizeWidth, 0, scrollTime, scrollCurve);
                    positionAni.Play();
                }
                else
                {
                    TitleView.PositionX = layout.UIDirection == UIDirection.Ltr ? afterX : afterX - TitleView.SizeWidth;
                }
            }
            
            posInitialized = true;
        }

        /// <summary>
        /// Pinned when the attach item is not the first of its group, or in long-press mode while
        /// the layout is not on its last page.
        /// </summary>
        private bool ShouldFixedAtSide(ScrollableItem attachItem, ScrollableInfo info)
        {
            if (attachItem.ItemIndex != 0)
            {
                return true;
            }
            else if (info.LongPressMode && layout?.IsLastPage() == false)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Puts the title's bottom at top padding plus the group title height. When focus is in the
        /// attached group and long-press mode is off, it lifts the title by half the focused item's
        /// height growth. Example: height 300 and focus scale Y 1.1 give diff 15.
        /// </summary>
        internal float GetDestinationYByFocus(ScrollableItem focusedItem, ScrollableItem attachItem, ScrollableInfo info)
        {
            float posY = info.Padding.Top + layout.GetGroupTitleHeight(GroupIndex) - TitleView.SizeHeight;

            if (focusedItem != null && attachItem != null && focusedItem.GroupIndex == attachItem.GroupIndex && info?.LongPressMode == false)
            {
                float diff = focusedItem.ItemView.SizeHeight * (layout.GetItemScaleFactorByState(focusedItem, StateUtility.Focused).Y - 1f) / 2;
                posY -= diff;
            }

            return posY;
        }

        internal void KillFocus()
        {
            if (!TitleView.Focused)
            {
                return;
            }

            // Focus can change the title's height; the bottom edge is saved and restored so the
            // change grows upward.
            float beforeY = TitleView.PositionY + TitleView.SizeHeight;
            TitleView.KillFocus();
            TitleView.PositionY = beforeY - TitleView.SizeHeight;
        }

        internal void SetFocus()
        {
            if (TitleView.Focused)
            {
                return;
            }

            float beforeY = TitleView.PositionY + TitleView.SizeHeight;
            TitleView.SetFocus();
            TitleView.PositionY = beforeY - TitleView.SizeHeight;
        }

        internal void FadeIn()
        {
            // Stops an opposite fade that is still playing at its final value so the two do not
            // fight over opacity.
            if (fadeOutAni?.State == FluxAnimationPlayer.States.Playing)
            {
                fadeOutAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            }
            // Starts from the hidden opacity so each fade-in runs the full range.
            TitleView.Opacity = Constant.OPACITY_HIDE;
            if (fadeInAni == null)
            {
                fadeInAni = new FluxAnimationPlayer(MotionTypes.FadeIn_01);
            }
            fadeInAni.Play(TitleView);
        }

        internal void FadeOut()
        {
            if (fadeInAni?.State == FluxAnimationPlayer.States.Playing)
            {
                fadeInAni.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            }
            TitleView.Opacity = Constant.OPACITY_ORIGINAL;
            if (fadeOutAni == null)
            {
                fadeOutAni = new FluxAnimationPlayer(MotionTypes.FadeOut_01);
            }
            fadeOutAni.Play(TitleView);
        }

        internal void SetVisibility(bool visible)
        {
            // Both fades are stopped first so a running animation cannot override the opacity set
            // directly.
            fadeInAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);
            fadeOutAni?.Reset(FluxAnimationPlayer.EndActions.StopFinal);

            if (visible)
            {
                TitleView.Opacity = Constant.OPACITY_ORIGINAL;
            }
            else
            {
                TitleView.Opacity = Constant.OPACITY_HIDE;
            }
        }
    }
}
