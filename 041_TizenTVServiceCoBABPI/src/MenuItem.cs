/*
 * Base class for one entry in an element's menu. It holds the title as text, image or both, the
 * enabled and visible state, and a voice command type, and it offers virtual no-op hooks for
 * selection, focus, show and hide.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.Service.CoBA.BPI
{
    public abstract class MenuItem
    {
        /// <summary>
        /// String has the same value as Text, and Default has the same value as None, so these
        /// aliases add no new cases.
        /// </summary>
        public enum MenuTitleType
        {
            Text,
            Image,
            ImageAndText,
            // Names the ViewPlugin page (140) uses.
            String = Text,
        }

        public enum VoiceMenuType
        {
            None,
            Move,
            Remove,
            AddToHome,
            ClearAll,
            Information,
            // Names the Source component (010) uses.
            ShowDetailInfo = Information,
            // Names the ViewPlugin page (140) uses.
            Default = None,
        }

        public string ID { get; protected set; }
        /// <summary>
        /// Title, image and voice type can be set only by subclasses, while order, Enable, Visible
        /// and SelectLoadingTime are open to any caller.
        /// </summary>
        public MenuTitleType TitleType { get; protected set; } = MenuTitleType.Text;
        public string Title { get; protected set; }
        public string TitleImage { get; protected set; }
        public int order { get; set; }
        public bool Enable { get; set; } = true;
        public bool Visible { get; set; } = true;

        public virtual void OnSelected()
        {
        }

        public virtual void OnFocused()
        {
        }

        public virtual void OnUnfocused()
        {
        }

        public virtual void OnShow()
        {
        }

        public virtual void OnHide()
        {
        }

        public VoiceMenuType VoiceType { get; protected set; } = VoiceMenuType.None;
        public int SelectLoadingTime { get; set; } = 0;
        public abstract void Update();
    }
}
