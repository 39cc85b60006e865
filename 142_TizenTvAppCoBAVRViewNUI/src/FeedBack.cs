/*
 * Plays a tap or select audio feedback sound for a key press, choosing by the view currently held
 * in the shared ViewTypes.viewType field. Each branch logs the view and key, turns audio feedback
 * on through the AudioFeedback singleton and then plays. Any exception is caught and logged, so a
 * sound failure never reaches the caller's key handling.
 */
using System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class FeedBack
    {
        public static void PlaySound(string key)
        {
            // In the channel and number views only "Down" makes a sound; for example "Up" in the
            // channel view is logged and stays silent.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_CHANNEL || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                CommLogger.Error($"{ViewTypes.viewType}, {key}");
                if (key == "Down")
                {
                    try
                    {
                        // Feedback is enabled on every call right before Play, so a disabled state
                        // left from elsewhere does not mute this sound.
                        Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                        Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.Tap);
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message);
                    }
                }
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                CommLogger.Error($"{ViewTypes.viewType}, {key}");
                // In the option view only "Up" plays the tap; every other key, "Down" included, is
                // logged and stays silent.
                if (key == "Up")
                {
                    try
                    {
                        Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                        Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.Tap);
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message);
                    }
                }
            }
            else if (key == "Left" || key == "Right" || key == "Up" || key == "Down")
            {
                // In any other view the four arrow keys play the tap pattern.
                CommLogger.Error($"{ViewTypes.viewType}, {key}");
                try
                {
                    Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                    Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.Tap);
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message);
                }
            }
            else
            {
                // Any other key name, including null or empty, plays the Select pattern instead of
                // Tap.
                CommLogger.Error($"{ViewTypes.viewType}, {key}");
                try
                {
                    Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                    Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.Select);
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message);
                }
            }
        }

        /// <summary>
        /// Unlike PlaySound, plays the tap pattern whatever the view and with no key check.
        /// </summary>
        public static void PlayFocusSound()
        {
            try
            {
                CommLogger.Error($"{ViewTypes.viewType}");
                Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.Tap);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }
    }
}
