/*
 * Shows a recommended-channel preview built on VPHomeImageTextView, with extra title handling for
 * items whose home extension has is_playable set to "1". On every create and update, UpdateView
 * recomputes IsDVRContents, and NeedDealWithTitle returns its negation, so the base title handling
 * applies only to other items. For flagged items the subtitle is shown as the main text and the
 * title as the sub text. Unfocused, the sub text is hidden; focus fades it in, and unfocus fades
 * the main text back to full and the sub text out. Unflagged items keep the base behaviour
 * throughout.
 */
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.ViewPlugin
{
    class VPLiveTVRecommendedChPreview : VPHomeImageTextView
    {
        public static readonly string CLASS_ID = "LiveTVRecommendedChPreview";
        public static readonly string DOXYGEN = "This ViewPlugin is used to display Recommended channel in LiveTV. LiveTVRecommendedChPreview is the Subclass of VPAdvancedImageView.\n" +
           "@Required Item : focused_icon, unfosuced_icon\n" +
           "@Extension : isLock, dim extension : is_playable, is_progress, display_from, display_until, display_current";

        private class LiveTVDefaultPreviewExtension
        {

            public string is_playable { get; set; }

        }

        /// <summary>
        /// Recomputed on every UpdateView and read by the focus handlers and NeedDealWithTitle.
        /// </summary>
        private bool IsDVRContents = false;

        public VPLiveTVRecommendedChPreview(ViewPluginBase parent, string classId, string instanceId) : base(parent, classId, instanceId)
        {
            FSLogger.DebugC();
        }

        public new static ViewPluginBase Alloc(ViewPluginBase parent, string instanceId)
        {
            FSLogger.DebugC("Alloc : {0} {1}", instanceId, CLASS_ID);
            return new VPLiveTVRecommendedChPreview(parent, CLASS_ID, instanceId);
        }

        public override void Create(FluxView myView, Entity entity)
        {
            FSLogger.DebugC("Create: {0} - {1}", ClassID, InstanceID);

            base.Create(myView, entity);

            UpdateView(entity);
        }

        private void UpdateView(Entity entity)
        {
            // The CheckTime object wraps the whole update and is disposed at the end of the block.
            using (CheckTime checkItem = new CheckTime())
            {
                UIData uiData = GetUIData(entity);
                HomeExtension extension = GetHomeExtension(uiData);

                // Only the exact string "1" sets the flag; a null extension, a null value, "0" or
                // "true" all clear it.
                if (extension?.is_playable == "1")
                {
                    IsDVRContents = true;
                }
                else
                {
                    IsDVRContents = false;
                }

                // When the flag is false, nothing else is changed here and the text stays as the
                // base left it.
                if (IsDVRContents)
                {
                    FSLogger.InfoC("IsDVRContents:{0} - Swap title and Subtitle to show episode as title", IsDVRContents ? "T" : "F");
                    // The title and subtitle are swapped, so title "News" with subtitle "Episode
                    // 5" gives MainText "Episode 5" and SubText1 "News". Null values become empty
                    // strings.
                    imageTitle = (uiData.subtitle) ?? string.Empty;
                    imageSubtitle = (uiData.title) ?? string.Empty;

                    // Whitespace-only text is written as empty, but imageTitle keeps its
                    // whitespace, so the IsNullOrEmpty check below still calls Show for a title of
                    // "  ".
                    if (!string.IsNullOrWhiteSpace(imageTitle))
                    {
                        textTile.MainText = (imageTitle);
                    }
                    else
                    {
                        textTile.MainText = "";
                    }

                    if (!string.IsNullOrWhiteSpace(imageSubtitle))
                    {
                        textTile.SubText1 = (imageSubtitle);
                    }
                    else
                    {
                        textTile.SubText1 = "";
                    }

                    // There is no hide branch, so an empty title leaves the tile's visibility as
                    // it was.
                    if (!string.IsNullOrEmpty(imageTitle))
                    {
                        textTile.Show();
                    }

                    // This sets the unfocused starting state: the main text fully opaque and the
                    // sub text transparent. Elements that are missing or not a TextBox are
                    // skipped.
                    var mainText = textTile.GetElement("MainText") as TextBox;
                    if (mainText != null)
                    {
                        mainText.Opacity = 1f;
                    }

                    var subText = textTile.GetElement("SubText1") as TextBox;
                    if (subText != null)
                    {
                        subText.Opacity = 0f;
                    }
                }
            }
        }

        public override void OnFocused(bool notifyEvent = true)
        {
            FSLogger.DebugC("OnFocused {0} - {1}", ClassID, InstanceID);
            base.OnFocused(notifyEvent);

            // Runs after the base focus handling. The sub text fades in only when the swapped
            // subtitle is non-empty, so an empty one stays hidden.
            if (IsDVRContents)
            {
                if (!string.IsNullOrEmpty(imageSubtitle))
                {
                    // The animation is cleared and retargeted on each focus change.
                    subtitleAni.Clear();
                    subtitleAni.AnimateTo((FluxView)textTile.GetElement("SubText1"), "Opacity", 1);
                    subtitleAni.Play();
                }
            }
        }

        public override void OnUnfocused(bool selected = false, bool notifyEvent = true)
        {
            FSLogger.DebugC("OnUnfocused {0} - {1}", ClassID, InstanceID);
            base.OnUnfocused(selected, notifyEvent);

            // This reverses the focus effect: the main text fades back to 1 when there is a title,
            // and the sub text fades to 0 when there is a subtitle.
            if (IsDVRContents)
            {
                if (!string.IsNullOrEmpty(imageTitle))
                {
                    textTile.Show();
                    titleAni.Clear();
                    titleAni.AnimateTo((FluxView)textTile.GetElement("MainText"), "Opacity", 1);
                    titleAni.Play();
                }

                if (!string.IsNullOrEmpty(imageSubtitle))
                {
                    subtitleAni.Clear();
                    subtitleAni.AnimateTo((FluxView)textTile.GetElement("SubText1"), "Opacity", 0);
                    subtitleAni.Play();
                }
            }
        }


        /// <summary>
        /// Returns false for flagged items, which leaves title handling to UpdateView and the focus
        /// handlers here.
        /// </summary>
        override protected bool NeedDealWithTitle() => !IsDVRContents;

        public override void Update(Entity entity)
        {
            FSLogger.DebugC("Update {0} - {1}", ClassID, InstanceID);
            // The base update runs before UpdateView, so the swap is applied on top of the base
            // text for flagged items.
            base.Update(entity);
            UpdateView(entity);
        }

        public override string Doxygen() => DOXYGEN;
    }
}
