/*
 * Plays audio feedback for remote key presses and focus changes, picking the sound from
 * KeyPadCheck.viewType and the pressed key name. Each play first enables audio feedback and
 * catches any exception, logging its message through CommLogger.Error so the caller continues.
 */
using System;


namespace Com.Quavilor.TV.VirtualRemote
{
    class FeedBack
    {
        public static void PlaySound(string key)
        {
            // In channel and number views only a "Down" press makes a sound. Any other key is
            // logged and stays silent, since this branch has no else. Matches are exact and
            // case-sensitive, so "down" does not match.
            if (KeyPadCheck.viewType.Equals(KeyPadCheck.ViewType.E_VIEW_CHANNEL) || KeyPadCheck.viewType.Equals(KeyPadCheck.ViewType.E_VIEW_NUMBER))
            {
                CommLogger.Error(string.Format("{0}, {1}", KeyPadCheck.viewType, key));
                if (key == "Down")
                {
                    try
                    {
                        // Feedback is enabled right before each Play rather than relying on
                        // whatever state an earlier call left behind.
                        Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                        Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.E_KEY);
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message);
                    }
                }
            }
            else if (KeyPadCheck.viewType.Equals(KeyPadCheck.ViewType.E_VIEW_OPTION))
            {
                CommLogger.Error(string.Format("{0}, {1}", KeyPadCheck.viewType, key));
                // The option view mirrors the case above, with "Up" as the only key that plays.
                if (key == "Up")
                {
                    try
                    {
                        Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                        Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.E_KEY);
                    }
                    catch (Exception e)
                    {
                        CommLogger.Error(e.Message);
                    }
                }
            }
            else if (key == "Left" || key == "Right" || key == "Up" || key == "Down")
            {
                CommLogger.Error(string.Format("{0}, {1}", KeyPadCheck.viewType, key));
                try
                {
                    Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                    Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.E_KEY);
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message);
                }
            }
            else
            {
                CommLogger.Error(string.Format("{0}, {1}", KeyPadCheck.viewType, key));
                try
                {
                    Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                    Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.E_POP_MESSAGE);
                }
                catch (Exception e)
                {
                    CommLogger.Error(e.Message);
                }
            }

        }

        /// <summary>
        /// Plays the key sound in every view with no key filter, unlike the view-dependent rules of
        /// PlaySound.
        /// </summary>
        public static void PlayFocusSound()
        {
            try
            {
                CommLogger.Error(string.Format("{0}", KeyPadCheck.viewType));
                Tizen.TV.NUI.AudioFeedback.Instance.StateAudioFeedbackEnable = true;
                Tizen.TV.NUI.AudioFeedback.Instance.Play(Tizen.TV.NUI.AudioFeedback.Pattern.E_KEY);
            }
            catch (Exception e)
            {
                CommLogger.Error(e.Message);
            }
        }
    }
}
