/*
 * Grabs and releases remote-control keys on the main NUI window through TVWindow.GrabKey and
 * TVWindow.UnGrabKey, choosing which keys from the shared static KeyPadCheck.viewType. OnGrabKeys
 * and OnUnGrabKeys dispatch on that value. The number and option views get the list set, which is
 * the common set plus Back, Exit and three app keys. The playback, secret and color views get only
 * the common set from OnGrabPubKeys. Parts of the common set depend on viewType at call time, so a
 * release undoes its grab only if viewType is unchanged between the two calls.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.FLUX;
using Tizen.NUI;

namespace Com.Quavilor.TV.VirtualRemote
{
    class KeyGrab
    {
        /// <summary>
        /// Lazily created on the first get. The setter can replace the instance, and setting it to
        /// null makes the next get build a fresh one.
        /// </summary>
        public static KeyGrab Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new KeyGrab();
                }
                return instance;
            }
            set { instance = value; }
        }
        private static KeyGrab instance = null;

        /// <summary>
        /// Instance method that releases view-specific Topmost grabs: More and NumberPad in the
        /// number view, or the Color key in the option view. Any other view only logs an error.
        /// </summary>
        private void OnUnSetNumberKeys()
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Topmost);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.NumberPadKey, TVKeyGrabModes.Topmost);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.ColorKey, TVKeyGrabModes.Topmost);
            }
            else
            {
                CommLogger.Error("Error call function!!");
            }
        }

        /// <summary>
        /// Mirror of OnUnSetNumberKeys that grabs the same keys, with the same modes and view
        /// checks. Any other view grabs nothing and logs an error.
        /// </summary>
        private static void OnSetNumberKeys()
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Topmost);
                TVWindow.GrabKey(Window.Instance, ResourceDef.NumberPadKey, TVKeyGrabModes.Topmost);
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.ColorKey, TVKeyGrabModes.Topmost);
            }
            else
            {
                CommLogger.Error("Error call function!!");
            }
        }

        /// <summary>
        /// Grabs the common set first, then the list-only keys. Back and Exit are taken Topmost,
        /// while the three app keys are Shared.
        /// </summary>
        private static void GrabNumberListKeys()
        {
            OnGrabPubKeys();
            TVWindow.GrabKey(Window.Instance, ResourceDef.BackKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.ExitKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.NetflixKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.PrimeVideoKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.WWWKey, TVKeyGrabModes.Shared);
        }

        /// <summary>
        /// Builds the common set, using Topmost for arrows, Enter, More, NumberPad, PlayBack and
        /// Tools, and Shared for the system keys. In the number view, PlayBack and both channel
        /// keys are grabbed but Tools is not. In the color view, Tools is grabbed but PlayBack and
        /// the channel keys are not. In the playback view, all three conditional groups are
        /// grabbed.
        /// </summary>
        private static void OnGrabPubKeys()
        {
            TVWindow.GrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.BtnEnter, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Topmost);
            TVWindow.GrabKey(Window.Instance, ResourceDef.NumberPadKey, TVKeyGrabModes.Topmost);
            // The color view is the only view that leaves the PlayBack key ungrabbed.
            if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.Topmost);
            }
            // Tools is grabbed in every view except number and option.
            if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_NUMBER && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.ToolsKey, TVKeyGrabModes.Topmost);
            }
            TVWindow.GrabKey(Window.Instance, ResourceDef.HomeKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.SourceKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.ChannelGuideKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.CaptionKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.MenuKey, TVKeyGrabModes.Shared);
            TVWindow.GrabKey(Window.Instance, ResourceDef.BTVoiceKey, TVKeyGrabModes.Shared);
            // Channel up and down are shared only in these three views. In the secret and color
            // views they are not grabbed.
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK ||
                KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER ||
                KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.RaiseChannelKey, TVKeyGrabModes.Shared);
                TVWindow.GrabKey(Window.Instance, ResourceDef.LowerChannelKey, TVKeyGrabModes.Shared);
            }
        }

        /// <summary>
        /// Uses the same three viewType conditions as OnGrabPubKeys, so it releases exactly what
        /// that method grabbed only when called under the same view.
        /// </summary>
        private static void OnUnGrabPubKeys()
        {
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BtnEnter, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NumberPadKey, TVKeyGrabModes.Topmost);
            if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.Topmost);
            }
            if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_NUMBER && KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.ToolsKey, TVKeyGrabModes.Topmost);
            }
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.HomeKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.SourceKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ChannelGuideKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.CaptionKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MenuKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BTVoiceKey, TVKeyGrabModes.Shared);
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK ||
                KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER ||
                KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.RaiseChannelKey, TVKeyGrabModes.Shared);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.LowerChannelKey, TVKeyGrabModes.Shared);
            }
        }

        /// <summary>
        /// Releases what GrabNumberListKeys grabbed: the common set through OnUnGrabPubKeys, then
        /// Back and Exit (Topmost) and the three app keys (Shared). Its only caller, OnUnGrabKeys,
        /// runs it in the number or option view.
        /// </summary>
        private static void UnGrabNumberListKeys()
        {
            OnUnGrabPubKeys();
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BackKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ExitKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NetflixKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.PrimeVideoKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.WWWKey, TVKeyGrabModes.Shared);
        }

        /// <summary>
        /// Only delegates to the common set. OnGrabKeys calls OnGrabPubKeys directly for the
        /// playback view rather than going through this method.
        /// </summary>
        private static void GrabPlayBackKeys()
        {
            OnGrabPubKeys();
        }

        /// <summary>
        /// Releases nearly the same keys as OnUnGrabPubKeys, but its conditions differ: Tools is
        /// released in every view, and the channel keys only in the playback view. For example,
        /// under the number view it releases Tools and keeps both channel keys grabbed.
        /// </summary>
        private static void UnGrabPlayBackKeys()
        {
            // List Public keys
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LeftKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RightKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BtnEnter, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NumberPadKey, TVKeyGrabModes.Topmost);
            if (KeyPadCheck.viewType != KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.PlayBackKey, TVKeyGrabModes.Topmost);
            }
            // This release has no view check, unlike the matching step in OnUnGrabPubKeys.
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ToolsKey, TVKeyGrabModes.Topmost);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.HomeKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.SourceKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ChannelGuideKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.CaptionKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MenuKey, TVKeyGrabModes.Shared);
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BTVoiceKey, TVKeyGrabModes.Shared);
            // Only the playback view releases the channel keys here, whereas OnUnGrabPubKeys also
            // covers the number and option views.
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.RaiseChannelKey, TVKeyGrabModes.Shared);
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.LowerChannelKey, TVKeyGrabModes.Shared);
            }
        }

        /// <summary>
        /// Picks the grab set from the current viewType. The number and option views share the list
        /// set, and the playback, secret and color views each take only the common set.
        /// </summary>
        private static void OnGrabKeys()
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER ||
            KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                // Grabs the common set and then Back, Exit and the app keys, all in one call.
                GrabNumberListKeys();
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
            {
                OnGrabPubKeys();
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET)
            {
                OnGrabPubKeys();
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                OnGrabPubKeys();
            }
            else
            {
                // Any other view value grabs nothing and logs the value, so the key state stays as
                // it was.
                CommLogger.Error(String.Format("Currently not support this view type grab key {0} !!", KeyPadCheck.viewType));
            }
        }

        /// <summary>
        /// Mirror of OnGrabKeys. It must run while viewType still holds the value used for the
        /// grab, because both the branch and the conditional keys inside the common set are chosen
        /// from it.
        /// </summary>
        private static void OnUnGrabKeys()
        {
            if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_NUMBER ||
            KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_OPTION)
            {
                // Releases the common set and then the list-only keys added by GrabNumberListKeys.
                UnGrabNumberListKeys();
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_PLAYBACK)
            {
                OnUnGrabPubKeys();
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_SECRET)
            {
                OnUnGrabPubKeys();
            }
            else if (KeyPadCheck.viewType == KeyPadCheck.ViewType.E_VIEW_COLOR)
            {
                OnUnGrabPubKeys();
            }
            else
            {
                // Any other view value releases nothing and logs the value, so earlier grabs stay
                // in place.
                CommLogger.Error(String.Format("Currently not support this view type ungrab key {0} !!", KeyPadCheck.viewType));
            }
        }
    }
}
