/*
 * Drives one reusable animation player for a group title. ConfigureAnimation creates the player on
 * first use and queues either a Hide in/out motion or a Push move to positionY. Play starts it,
 * and Reset stops it with the given end action and clears what was queued.
 */
using System;
using Tizen.NUI.BaseComponents;
using Tizen.NUI;

namespace Tizen.TV.FLUX.Component.ScrollableBaseInternal
{
    internal class GroupTitleAnimation : IDisposable
    {
        private FluxAnimationPlayer groupTitleAni;

        internal GroupTitleAnimation()
        {
        }
        public void Dispose()
        {
            DestroyUtility.DestroyFluxAnimationPlayer<FluxAnimationPlayer>(ref groupTitleAni);
        }

        internal void ConfigureAnimation(FluxView title, string SubtitleMotionType, bool hide, float positionY)
        {
            if (groupTitleAni == null)
            {
                groupTitleAni = new FluxAnimationPlayer(MotionTypes.Basic_01);
            }

            // Motion types other than "Hide" and "Push" add nothing to the player.
            if (SubtitleMotionType == "Hide")
            {
                groupTitleAni.AnimateTo(title, hide ? MotionTypes.BasicOut_01 : MotionTypes.BasicIn_02);
            }
            else if (SubtitleMotionType == "Push")
            {
                groupTitleAni.AnimateTo(title, "PositionY", positionY);
            }
        }

        internal void Play()
        {
            groupTitleAni?.Play();
        }

        internal void Reset(FluxAnimationPlayer.EndActions endAction)
        {
            groupTitleAni?.Stop(endAction);
            groupTitleAni?.Clear();
        }
    }
}
