/*
 * Shows a lighting image for either landscape or portrait mode, mirrored horizontally when the UI
 * runs right to left. Init stores both URLs through SetURL, sets the mirror with LightingRotation,
 * then applies the image for the current mode. Callers can call SetLightingResource again whenever
 * the mode changes. Rotation is reapplied on each UI direction change event, and that handler is
 * detached in Dispose.
 */
using System;

using Tizen.NUI;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Common;

namespace Tizen.TV.Service.ViewPlugin.Page
{
    internal class LightingImageBox : ImageBox
    {
        private string lightingURL = null;
        private string lightingURL_Portrait = null;

        /// <summary>
        /// Create a new LightingImageBox
        /// </summary>
        public LightingImageBox() : base()
        {
            ThemeBackgroundColorChip = "CC_BG200";
            UnitSizeWidth = 1;
            LayoutParam.WidthResizePolicy = ResizePolicyTypes.SameWithMaster;
            LayoutParam.HeightResizePolicy = ResizePolicyTypes.KeepUnitSize;

            // Subscribed here and removed again in Dispose, so the handler lives exactly as long
            // as the box.
            UIDirectionChangedEvent += UIDirectionChanged;
        }

        /// <summary>
        /// Initialize method
        /// </summary>
        /// <param name="landScapeURL">landScapeURL: string, the URL of image used on landscape mode</param>
        /// <param name="portraitURL">portraitURL: string, the URL of image used on portrait mode</param>
        /// <param name="portraitMode">portraitMode: bool, whether the current window mode is portrait</param>
        internal void Init(string landScapeURL, string portraitURL, bool portraitMode)
        {
            // The URLs must be stored first, because SetLightingResource reads the two fields that
            // SetURL fills.
            SetURL(landScapeURL, portraitURL);
            LightingRotation();
            SetLightingResource(portraitMode);
        }

        /// <summary>
        /// Set lighting image resource used currently by the window mode
        /// </summary>
        /// <param name="currentPortraitMode">whether the current layout is portrait mode</param>
        internal void SetLightingResource(bool currentPortraitMode)
        {
            string fallback = null;

            // The portrait URL wins only in portrait mode and only when it is not blank. Otherwise
            // the landscape URL is used. If both are blank, the resource becomes null.
            if (currentPortraitMode && !string.IsNullOrWhiteSpace(lightingURL_Portrait))
            {
                fallback = lightingURL_Portrait;
            }
            else if (!string.IsNullOrWhiteSpace(lightingURL))
            {
                fallback = lightingURL;
            }
            else
            {
                fallback = null;
            }

            // Calling this twice with the same mode changes nothing the second time: no
            // reassignment, no log and no layout pass.
            if (ResourceUrl != fallback)
            {
                ResourceUrl = fallback;

                FSLogger.DebugC("ResourceUrl = %s1", ResourceUrl);

                UpdateLayout();
            }
        }

        private void SetURL(string landScapeURL, string portraitURL)
        {
            lightingURL = CheckURL(landScapeURL, false);
            lightingURL_Portrait = CheckURL(portraitURL, true);

            FSLogger.DebugC("lightingURL = %s1, lightingURL_Portrait = %s2", lightingURL, lightingURL_Portrait);
        }

        private string CheckURL(string url, bool portrait)
        {
            // Only a URL ending in "svg" is kept as given. Any other value, including null or
            // "a.png", is replaced by a configured image chosen from the selected tile's ID.
            if (url != null && url.EndsWith("svg"))
            {
                return url;
            }

            string tileID = CurrentStateManager.SelectedPageTile?.ID;

            // The comparison with true is needed because Contains on a null ID gives null. A
            // missing tile or ID therefore falls through to the media images.
            if (tileID?.Contains("game.category") == true)
            {
                return portrait ? VPGUIConfig.LIGHTING_GAME_VERTICAL : VPGUIConfig.LIGHTING_GAME;
            }
            else if (tileID?.Contains("art.category") == true || tileID?.Contains("work.category") == true)
            {
                return portrait ? VPGUIConfig.LIGHTING_AMBIENT_VERTICAL : VPGUIConfig.LIGHTING_AMBIENT;
            }
            else
            {
                return portrait ? VPGUIConfig.LIGHTING_MEDIA_VERTICAL : VPGUIConfig.LIGHTING_MEDIA;
            }
        }

        private void LightingRotation()
        {
            if (SystemProperty.Instance.UIDirection == UIDirection.LeftToRight)
            {
                // The image is rotated about the Y axis: 0 degrees for left to right, and 180
                // degrees to mirror it for right to left.
                Orientation = new Rotation(new Radian(new Degree(0)), new Vector3(0.0f, 1.0f, 0.0f));
            }
            else
            {
                Orientation = new Rotation(new Radian(new Degree(180)), new Vector3(0.0f, 1.0f, 0.0f));
            }
            UpdateLayout();
        }

        private void UIDirectionChanged(object sender, FluxView.DirectionChangedEventArgs e)
        {
            LightingRotation();
        }

        protected override void Dispose(DisposeTypes type)
        {
            FSLogger.DebugC("Dispose");
            // Unsubscribed before base disposal, so a direction change can no longer reach a
            // disposed view.
            UIDirectionChangedEvent -= UIDirectionChanged;
            base.Dispose(type);
        }
    }
}
