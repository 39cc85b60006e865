/*
 * Plays looping background music through a native media player handle kept in m_player, shared by
 * one singleton instance. Create runs a fixed chain: create the handle, set the source path, set
 * the volume, enable looping, prepare, then start. It stops at the first step that reports failure
 * and returns false, and it sets IsRunning only after every step succeeds. Destroy walks the
 * reverse chain (stop, unprepare, destroy), returns early at any step that reports failure, and
 * clears m_player only at the end. While IsRunning is true, Create returns true without touching
 * the player, so a second call with a different path keeps the current music.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Tizen.TV.Service.Wizard.Core
{
    internal sealed class WizardBackgroundMusic : Singleton<WizardBackgroundMusic>
    {
        /// <summary>
        /// IntPtr.Zero means no player handle exists; player_create fills it, and Destroy and the
        /// setters check it before acting.
        /// </summary>
        private IntPtr m_player = IntPtr.Zero;

        private bool Loop = false;
        /// <summary>
        /// Set only at the end of a fully successful Create and cleared in Destroy once stop
        /// succeeds.
        /// </summary>
        private bool IsRunning = false;

        /// <summary>
        /// A true result means playback was started by this call or an earlier one. Example: if
        /// SetMusicFilename rejects the path, the method returns false after player_create already
        /// ran, so m_player stays non-zero, IsRunning stays false, and Destroy still has a handle
        /// to act on.
        /// </summary>
        public bool Create(string bgmPath)
        {
            FSLogger.Info($"bgmPath:{bgmPath} IsRunning:{IsRunning}");

            // If music player is running already, we don't need to do anything.
            if (IsRunning)
                return true;

            // Must come first: SetMusicFilename and PreparePlayer return false on a zero m_player,
            // and the later setters pass the handle straight to native calls.
            if (!CreatePlayer())
                return false;

            if (!SetMusicFilename(bgmPath))
                return false;

            if (!SetMusicVolume())
                return false;

            if (!SetLooping())
                return false;

            // Prepare follows the source, volume and looping settings, and start comes last, after
            // the player is prepared.
            if (!PreparePlayer())
                return false;

            if (!StartPlayer())
                return false;

            IsRunning = true;

            return true;
        }

        /// <summary>
        /// Cleanup is stop, unprepare, destroy in that order. IsRunning is cleared right after stop
        /// succeeds, so if unprepare or destroy fails, m_player stays non-zero while a later Create
        /// runs its whole chain again.
        /// </summary>
        public void Destroy()
        {
            // Nothing was created, or an earlier Destroy finished, so a repeat call does nothing.
            if (m_player == IntPtr.Zero)
            {
                return;
            }

            if (!StopPlayer())
                return;

            IsRunning = false;
            if (!UnpreparePlayer())
                return;

            if (!DestroyPlayer())
                return;

            if (m_player != IntPtr.Zero)
            {
                // Zeroing the handle makes any later Destroy return at its first check.
                m_player = IntPtr.Zero;
            }

            FSLogger.Info($"BGM destroy success!");
        }

        bool CreatePlayer()
        {
            int ret = 0;

            // The native return code in ret is not checked here. Only a thrown exception counts as
            // failure in this wrapper and in some others.
            try
            {
                ret = Interop.MMPlayerAPI.player_create(out m_player);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fails on a zero handle, on a thrown exception, or on any non-zero native result; 0 is
        /// the only result accepted as success.
        /// </summary>
        bool SetMusicFilename(string bgmPath)
        {
            if (IntPtr.Zero == m_player)
            {
                FSLogger.Error($"m_player is NULL");
                return false;
            }

            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_set_uri(m_player, bgmPath);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            if (ret != 0)
            {
                FSLogger.Error($"player_set_uri failed, ret:{ret}");
                return false;
            }

            FSLogger.Info("player_set_uri OK");

            return true;
        }

        /// <summary>
        /// Uses the same three failure checks as SetMusicFilename; Create runs it only after the
        /// source, volume and looping are set.
        /// </summary>
        bool PreparePlayer()
        {
            if (IntPtr.Zero == m_player)
            {
                FSLogger.Error($"m_player is NULL");
                return false;
            }

            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_prepare(m_player);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            if (ret != 0)
            {
                FSLogger.Error($"player_prepare failed, ret:{ret}");
                return false;
            }

            FSLogger.Info($"player_prepare OK");

            return true;
        }

        bool UnpreparePlayer()
        {
            if (IntPtr.Zero == m_player)
            {
                FSLogger.Error($"m_player is NULL");
                return false;
            }

            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_unprepare(m_player);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            FSLogger.Info($"player_unprepare OK");

            return true;
        }

        bool DestroyPlayer()
        {
            if (IntPtr.Zero == m_player)
            {
                FSLogger.Error($"m_player is NULL");
                return false;
            }

            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_destroy(m_player);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            FSLogger.Info($"player_destroy OK");

            return true;
        }

        /// <summary>
        /// Has no zero-handle check of its own; Create only reaches it after PreparePlayer has
        /// rejected a zero handle.
        /// </summary>
        bool StartPlayer()
        {
            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_start(m_player);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            if (ret != 0)
            {
                FSLogger.Error($"player_start failed, ret:{ret}");
                return false;
            }

            FSLogger.Info($"player_start OK");
            return true;
        }

        /// <summary>
        /// Destroy calls it only after its own zero-handle check, so m_player is non-zero here.
        /// </summary>
        bool StopPlayer()
        {
            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_stop(m_player);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            FSLogger.Info($"player_stop OK");
            return true;
        }

        /// <summary>
        /// Sets the same level, 0.7f, on both channels, then logs the player state.
        /// </summary>
        bool SetMusicVolume()
        {
            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_set_volume(m_player, 0.7f, 0.7f);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            FSLogger.Info("player_set_volume OK");

            PrintPlayerState();

            return true;
        }

        /// <summary>
        /// Enables repeat playback on the handle so the music restarts after it ends.
        /// </summary>
        bool SetLooping()
        {
            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_set_looping(m_player, true);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
                return false;
            }

            FSLogger.Info($"player_set_looping OK");

            PrintPlayerState();

            return true;
        }

        /// <summary>
        /// Used for logging only, since it returns nothing and cannot stop Create. If
        /// player_get_state throws, the error is logged and playerState keeps its PLAYER_STATE_NONE
        /// starting value in the message.
        /// </summary>
        void PrintPlayerState()
        {
            Interop.MMPlayerAPI.PlayerState playerState = Interop.MMPlayerAPI.PlayerState.PLAYER_STATE_NONE;
            int ret = 0;

            try
            {
                ret = Interop.MMPlayerAPI.player_get_state(m_player, out playerState);
            }
            catch (Exception e)
            {
                FSLogger.Error($"exception: {e}");
            }

            FSLogger.Info($"[BGM] Player create successfully! Player State = {playerState}");
        }
    };
}
