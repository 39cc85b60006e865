/*
 * Grabs and releases TV remote keys on the NUI main window, choosing the keys from the shared
 * ViewTypes.viewType value. OnGrabKeys and OnUnGrabKeys branch on that value. Number and option
 * views get the shared set plus Back, Exit and three app-launch keys, while playback, secret and
 * color views get only the shared set from OnGrabPubKeys. Inside the shared set, PlayBack, Tools
 * and the channel keys are added or skipped per view, and the release paths re-test the same
 * conditions. A grab and its release therefore cover matching keys only while viewType is
 * unchanged between the two calls. Separate helpers toggle More and NumberPad in the number view
 * alone.
 */
using Tizen.NUI;
using Tizen.TV.FLUX;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// Every call here passes Window.Instance, so all grabs act on the main NUI window; the key
    /// grab state itself is held by the platform, and the class keeps no fields beyond the
    /// singleton reference.
    /// </summary>
    class KeyGrab
    {
        /// <summary>
        /// Backing field for Instance; it stays null until the first read of Instance.
        /// </summary>
        private static KeyGrab instance;

        public static KeyGrab Instance
        {
            // Created lazily on first read; if the setter has stored null, the next read builds a
            // fresh instance.
            get
            {
                if (instance == null)
                {
                    instance = new KeyGrab();
                }
                return instance;
            }
            // Replaces the shared instance with any value, including null.
            set
            {
                instance = value;
            }
        }

        /// <summary>
        /// Releases More and NumberPad in exclusive mode only while the view type is the number
        /// view; in any other view nothing is released and an error is logged. This is the only
        /// instance method, so it is reached through Instance rather than statically.
        /// </summary>
        private void OnUnSetNumberKeys()
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey,
                                        TVKeyGrabModes.GrabExclusive);

                TVWindow.UnGrabKey(Window.Instance, ResourceDef.NumberPadKey,
                                        TVKeyGrabModes.GrabExclusive);
            }
            else
            {
                CommLogger.Error("Error call function!!");
            }
        }

        /// <summary>
        /// Grabs More and NumberPad exclusively behind the same number-view check as
        /// OnUnSetNumberKeys, so the two form a pair. OnGrabPubKeys also grabs these two keys in
        /// every view, so after OnGrabKeys in the number view this call repeats grabs already made.
        /// </summary>
        private static void OnSetNumberKeys()
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.MoreKey,
                                        TVKeyGrabModes.GrabExclusive);

                TVWindow.GrabKey(Window.Instance, ResourceDef.NumberPadKey,
                                        TVKeyGrabModes.GrabExclusive);
            }
            else
            {
                CommLogger.Error("Error call function!!");
            }
        }

        /// <summary>
        /// Grab set for the number and option views: first the shared set, then Back and Exit
        /// exclusively, and the Netflix, Prime Video and WWW keys top-most. UnGrabNumberListKeys
        /// releases these same keys in the same modes.
        /// </summary>
        private static void GrabNumberListKeys()
        {
            OnGrabPubKeys();

            TVWindow.GrabKey(Window.Instance, ResourceDef.BackKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.ExitKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.NetflixKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.PrimeVideoKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.WWWKey,
                                    TVKeyGrabModes.GrabTopMost);
        }

        /// <summary>
        /// Shared grab set used by every supported view. The four arrows, Enter, More and NumberPad
        /// are always taken exclusively, and Home, Source, ChannelGuide, Caption, Menu and BTVoice
        /// top-most. Three further groups depend on viewType, as traced below.
        /// </summary>
        private static void OnGrabPubKeys()
        {
            TVWindow.GrabKey(Window.Instance, ResourceDef.LeftKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.RightKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.UpKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.DownKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.BtnEnter,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.MoreKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.GrabKey(Window.Instance, ResourceDef.NumberPadKey,
                                   TVKeyGrabModes.GrabExclusive);

            // Example of the conditional groups: the color view grabs Tools but neither PlayBack
            // nor the channel keys; the number view grabs PlayBack and the channel keys but not
            // Tools; the secret view grabs PlayBack and Tools only.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_COLOR)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.PlayBackKey,
                                    TVKeyGrabModes.GrabExclusive);
            }

            // Tools is grabbed in every view except number and option.
            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_NUMBER && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.ToolsKey,
                                        TVKeyGrabModes.GrabExclusive);
            }

            TVWindow.GrabKey(Window.Instance, ResourceDef.HomeKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.SourceKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.ChannelGuideKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.CaptionKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.MenuKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.GrabKey(Window.Instance, ResourceDef.BTVoiceKey,
                                   TVKeyGrabModes.GrabTopMost);

            // Channel up and down are grabbed only in the playback, number and option views; the
            // secret and color views leave them ungrabbed.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                TVWindow.GrabKey(Window.Instance, ResourceDef.RaiseChannelKey,
                                    TVKeyGrabModes.GrabTopMost);

                TVWindow.GrabKey(Window.Instance, ResourceDef.LowerChannelKey,
                                    TVKeyGrabModes.GrabTopMost);
            }
        }

        /// <summary>
        /// Mirrors OnGrabPubKeys with the same keys, modes and viewType checks. The checks read
        /// viewType at release time, so if it changed after the grab, the conditional keys released
        /// differ from those grabbed. For example, a grab in the number view followed by a release
        /// in the color view leaves PlayBack and the channel keys grabbed, and releases Tools,
        /// which was never taken.
        /// </summary>
        private static void OnUnGrabPubKeys()
        {
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LeftKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RightKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BtnEnter,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NumberPadKey,
                                   TVKeyGrabModes.GrabExclusive);

            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_COLOR)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.PlayBackKey,
                                    TVKeyGrabModes.GrabExclusive);
            }

            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_NUMBER && ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_OPTION)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.ToolsKey,
                                        TVKeyGrabModes.GrabExclusive);
            }

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.HomeKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.SourceKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ChannelGuideKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.CaptionKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MenuKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BTVoiceKey,
                                   TVKeyGrabModes.GrabTopMost);

            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER
                || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.RaiseChannelKey,
                                    TVKeyGrabModes.GrabTopMost);

                TVWindow.UnGrabKey(Window.Instance, ResourceDef.LowerChannelKey,
                                    TVKeyGrabModes.GrabTopMost);
            }
        }

        /// <summary>
        /// Release for the number and option views, the counterpart of GrabNumberListKeys: the
        /// shared set through OnUnGrabPubKeys, then Back and Exit exclusively and the three
        /// app-launch keys top-most. Its only caller, OnUnGrabKeys, runs it in the number or
        /// option view.
        /// </summary>
        private static void UnGrabNumberListKeys()
        {
            OnUnGrabPubKeys();

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BackKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ExitKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NetflixKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.PrimeVideoKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.WWWKey,
                                    TVKeyGrabModes.GrabTopMost);
        }

        /// <summary>
        /// Delegates entirely to OnGrabPubKeys and adds no keys of its own.
        /// </summary>
        private static void GrabPlayBackKeys()
        {
            OnGrabPubKeys();

        }

        /// <summary>
        /// Release list written out in full rather than through OnUnGrabPubKeys. It differs in two
        /// checks: Tools is released in every view, and the channel keys only in the playback view.
        /// In the playback view both checks give the same result as OnUnGrabPubKeys, so after
        /// GrabPlayBackKeys there it releases exactly what was grabbed.
        /// </summary>
        private static void UnGrabPlayBackKeys()
        {
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.LeftKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.RightKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.UpKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.DownKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BtnEnter,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MoreKey,
                                   TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.NumberPadKey,
                                   TVKeyGrabModes.GrabExclusive);

            if (ViewTypes.viewType != ViewTypes.ViewType.E_VIEW_COLOR)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.PlayBackKey,
                                    TVKeyGrabModes.GrabExclusive);
            }

            // Released with no view check, whereas the grab side skips Tools in the number and
            // option views.
            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ToolsKey,
                                    TVKeyGrabModes.GrabExclusive);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.HomeKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.SourceKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.ChannelGuideKey,
                                   TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.CaptionKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.MenuKey,
                                    TVKeyGrabModes.GrabTopMost);

            TVWindow.UnGrabKey(Window.Instance, ResourceDef.BTVoiceKey,
                                   TVKeyGrabModes.GrabTopMost);

            // Narrower than the three-view check in OnUnGrabPubKeys: only the playback view
            // releases channel up and down here.
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                TVWindow.UnGrabKey(Window.Instance, ResourceDef.RaiseChannelKey,
                                    TVKeyGrabModes.GrabTopMost);

                TVWindow.UnGrabKey(Window.Instance, ResourceDef.LowerChannelKey,
                                    TVKeyGrabModes.GrabTopMost);
            }
        }

        /// <summary>
        /// Entry point for grabbing, which picks the set from the current viewType. Number and
        /// option views get GrabNumberListKeys. Playback, secret and color views all get
        /// OnGrabPubKeys, whose own checks then vary the conditional keys. Any other view type
        /// grabs nothing and logs an error that includes its value.
        /// </summary>
        private static void OnGrabKeys()
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                GrabNumberListKeys();
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                OnGrabPubKeys();
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                OnGrabPubKeys();
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
            {
                OnGrabPubKeys();
            }
            else
            {
                CommLogger.Error(string.Format("Currently not support this view type grab key {0} !!", ViewTypes.viewType));
            }
        }

        /// <summary>
        /// Release counterpart with the same branches as OnGrabKeys. It has to run while viewType
        /// still holds the value used for the grab, since both the branch and the conditional keys
        /// inside it are chosen from that value. An unsupported view type releases nothing and logs
        /// its value.
        /// </summary>
        private static void OnUnGrabKeys()
        {
            if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_NUMBER || ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_OPTION)
            {
                UnGrabNumberListKeys();
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_PLAYBACK)
            {
                OnUnGrabPubKeys();
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_SECRET)
            {
                OnUnGrabPubKeys();
            }
            else if (ViewTypes.viewType == ViewTypes.ViewType.E_VIEW_COLOR)
            {
                OnUnGrabPubKeys();
            }
            else
            {
                CommLogger.Error(string.Format("Currently not support this view type ungrab key {0} !!", ViewTypes.viewType));
            }
        }
    }
}
