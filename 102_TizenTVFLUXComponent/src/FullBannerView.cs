/*
 * Full-width banner built on BannerBaseView that supplies the mode-specific parts: item creation,
 * which items may be animated during a move, when an item must be recycled, and how items join the
 * focus animator. Looping, set by the four-argument constructor, chooses between looping and fixed
 * creation in CreateItems and turns on recycling in NeedReplace; in fixed mode NeedReplace always
 * returns false. On a focus change the focused item is registered for a scale animation and every
 * other item for a direction-based animation, skipping items already in the requested state.
 */
using System;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.FLUX.Component
{
    internal class FullBannerView : BannerBaseView
    {
        private const int MAX_ITEM_COUNT = 20;
        private const int HALF_DIVISOR = 2;
        private const int REPLACE_MARGIN_SCALE = 2;

        internal bool Looping { get; set; } = false;

        /// <summary>
        /// Data index of the focused item, which the BannerUtil creation helpers update through
        /// ref.
        /// </summary>
        private int focusedIndex = 0;

        internal FullBannerView()
            : base()
        {

        }

        internal FullBannerView(BannerBridge bridge)
            : base(bridge)
        {

        }

        internal FullBannerView(BannerBridge bridge, bool mode, ComponentBase arrowL, ComponentBase arrowR)
            : base(bridge)
        {
            Looping = mode;
        }

        internal override void MoveFocus(string order)
        {
            base.MoveFocus(order);
        }
        internal override void PlayFocusedAnimation()
        {
            focusAnimator?.Play();
        }

        internal override void PlayUnFocusedAnimation()
        {
            unFocusAnimator?.Play();
        }

        internal override void RegisterItemToFocusAnimator(FluxAnimation animator, int index, bool state)
        {
            foreach (BannerItem item in itemList)
            {
                //Item that was updated does not run.
                if (item.focusedState == state)
                {
                    continue;
                }

                //Because the focused item needs to be scaled first, create a separate animator.
                if (item.ItemIndex == index)
                {
                    RegisterItemToScaleAniamtor(animator, item, state);
                    continue;
                }

                //Call the function to check the direction of the item of interest.
                DirectionType direction = BannerUtil.GetItemDirection(itemList, item, index, state);

                //Use the functions of SetFocusAnimatorInfo
                SetFocusAnimatorInfo(animator, item, direction, focusedScaleOffset, state);
            }
        }

        internal override void CreateItems()
        {
            //Fixed the number so that it does not exceed 20 items.
            int count = bannerViewbridge.GetItemCount() > MAX_ITEM_COUNT ? MAX_ITEM_COUNT : bannerViewbridge.GetItemCount();

            //If the size of the passed data and the size of the existing item are different, the existing item is erased.
            if (bannerViewbridge.GetItemCount() != itemCount || ItemChanged)
                BannerUtil.ClearItems(itemList);

            //Initialize the scale factor because it applies to all items in all cases.
            focusedScaleOffset = Constant.INT_ZERO;

            // Setting item positions in looping mode.
            if (Looping == true)
            {
                BannerUtil.CreateLoopingModeItem(this, bannerViewbridge, itemList, count, ref focusedIndex, FocusedItemScaleFactor);
            }
            else
            {
                // Setting item postions in fixed mode without looping.
                BannerUtil.CreateFixedModeItem(this, bannerViewbridge, itemList, count, ref focusedIndex, FocusedItemScaleFactor);
            }

            // Stores the uncapped bridge count, the same value the next call compares against.
            itemCount = bannerViewbridge.GetItemCount();
        }

        internal override void MoveAnimatorFinished(object sender, EventArgs e)
        {
            base.MoveAnimatorFinished(sender, e);
        }

        internal override bool AbleRegisterToAnimator(string direction, BannerItem item, int offset)
        {
            if (direction == "Left")
            {
                // For Left, the item qualifies if, after moving by offset, its right edge is at
                // least half an item width into the view and its left edge is within the view
                // width plus one and a half item widths plus offset. It also qualifies if its
                // shifted right edge plus the gap is at or right of 0.
                return (item.UnitPositionX + item.UnitSizeWidth + offset >= item.UnitSizeWidth / HALF_DIVISOR
                          && item.UnitPositionX <= base.UnitSizeWidth + item.UnitSizeWidth + offset + item.UnitSizeWidth / HALF_DIVISOR)
                          || (item.UnitPositionX + item.UnitSizeWidth + ItemGap + offset >= Constant.INT_ZERO);
            }
            else if(direction == "Right")
            {
                // For Right the offset is subtracted. The item qualifies if it overlaps a band
                // reaching half an item width past each side of the view, or if its shifted right
                // edge plus the gap stays within the view width.
                return (item.UnitPositionX + item.UnitSizeWidth - offset >= -(item.UnitSizeWidth / HALF_DIVISOR)
                          && item.UnitPositionX <= base.UnitSizeWidth + item.UnitSizeWidth - offset + item.UnitSizeWidth / HALF_DIVISOR)
                          || (item.UnitPositionX + item.UnitSizeWidth + ItemGap - offset <= base.UnitSizeWidth);
            }

            // Any other direction registers nothing.
            return false;
        }

        internal override bool NeedReplace(string direction, BannerItem item, int offset)
        {
            if (Looping == false)
                return false;

            if (direction == "Left")
            {
                // An item is replaced once its new left edge passes twice the view width plus gap;
                // for example, 3880 units for a width of 1920 and a gap of 20.
                return (item.UnitPositionX + offset > (base.UnitSizeWidth + ItemGap) * REPLACE_MARGIN_SCALE);
            }
            else if (direction == "Right")
            {
                // The mirror rule for Right: the new left edge must fall below the negative of
                // that margin.
                return (item.UnitPositionX + offset < -((base.UnitSizeWidth + ItemGap) * REPLACE_MARGIN_SCALE));
            }

            return false;
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (disposed)
            {
                return;
            }

            base.Dispose(type);
        }

        private void RegisterItemToScaleAniamtor(FluxAnimation animator, BannerItem item, bool focused)
        {
            // Marking the item with the requested state makes RegisterItemToFocusAnimator skip it
            // on the next call with that state.
            item.focusedState = focused;

            Vector3 targetScale = new Vector3(Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL, Constant.SCALE_ORIGINAL);
            MotionTypes motionType;

            if (focused)
            {
                motionType = MotionTypes.FadeIn_01;
            }else
            {
                motionType = MotionTypes.FadeOut_01;
            }
            
            // The scale target is SCALE_ORIGINAL on all three axes whether the item gains or loses
            // focus, and the button motion is prepared with the focus flag.
            animator.AnimateTo(item, "Scale", targetScale);
            BannerUtil.PrepareButtonMotion(item.GetButton(), focused);
        }
    }
}
