/*
 * Shows one recommended channel as a focusable tile. An ImageTileOverlay shows the icon and title
 * inside a bottom-aligned linear layout 23 units wide. OnUpdate fills the tile from ChannelData
 * and builds its spoken text. Gaining focus shows the text strip, restarts the keypad timer and
 * speaks that text with dashes spelled out. Losing focus hides the strip again. The inner button
 * is not focusable, so this component holds focus and forwards SetFocus and KillFocus to it.
 */
using System;
using System.Text;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;


namespace Com.Quavilor.TV.VirtualRemote
{
    class RecommendChButton : Component
    {
        private Layout rootLayout = null;
        /// <summary>
        /// `new` hides the base member of the same name. It is set to ItemIndex each time focus is
        /// gained.
        /// </summary>
        public new int CurrentFocusItem { get; set; } = 0;
        public int ItemIndex { get; set; } = 0;
        public ChannelData ItemData = null;
        public ImageTileOverlay Button = null;

        public RecommendChButton()
        {
            OnCreate();
        }

        /// <summary>
        /// The ItemData parameter hides the field of the same name. Only the passed object is used
        /// and annotated; the ItemData field and ItemIndex keep whatever callers assigned.
        /// </summary>
        public void OnUpdate(ChannelData ItemData, int itemIndex)
        {
            this.Button.MainImageResourceURL = ItemData?.IconUrl;
            // A null title leaves the previous MainText in place.
            if (ItemData?.Title != null) {
                this.Button.MainText = ItemData?.Title;
            }
            TextTileBase textBox = Button.GetElement("TextTile") as TextTileBase;
            if (textBox != null)
            {
                // The text strip stays hidden until the tile gains focus.
                textBox.Hide();
            }
            CommLogger.Error("---------------------->>>>" + this.Button.MainImageResourceURL + " " + ItemData?.Title);
            if (null != ItemData)
            {
                // The spoken text is the channel number, a space, then the button's current text.
                // For example, ChNumber "7-1" and title "News" give "7-1 News".
                ItemData.Tts = ItemData?.ChNumber + " " + this.Button.MainText;
            }
            Button.UpdateLayout();
        }

        public void OnCreate()
        {
            UnitSizeWidth = 23;
            Focusable = true;
            rootLayout = new Layout(LayoutTypes.LinearLayout);
            rootLayout.LayoutParam.Align = Aligns.BottomCenter;
            base.Add(rootLayout);

            Button = new ImageTileOverlay("C_ImageTileOverlay_01");
            Button.UnitSize = new UnitSize(23, 23);
            Button.CheckBoxVisibility = false;
            Button.Focusable = false;
            rootLayout.Add(Button);
        }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            rootLayout.UnitSize = this.UnitSize;
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// Every '-' becomes the localized TV_SID_DASH_TTS word with a space on each side. For
        /// example, "7-1 News" becomes "7 &lt;dash word&gt; 1 News". ttsIn must not be null,
        /// because Contains is called on it.
        /// </summary>
        private void ConvertTTSStr(in string ttsIn, out string ttsOut)
        {
            ttsOut = ttsIn;
            if (ttsIn.Contains('-'))
            {
                string ttsDash = VirtualRemoteTextResources.Resources.ResourceManager.GetString("TV_SID_DASH_TTS", VirtualRemoteTextResources.Resources.Culture);
                ttsOut = ttsIn.Replace("-", " " + ttsDash + " ");
            }
        }

        public override void OnFocusGained()
        {
            CommLogger.Error("Focus Gained!!!");
            // Focusing a tile restarts the keypad timer with KeyPressSeconds rather than
            // ExitSeconds.
            KeyPadMgr.Instance.OnStartTimer(ResourceDef.KeyPressSeconds, KeyPadMgr.TimerExitType.NORMAL_EXIT);
            Button.SetFocus();
            CurrentFocusItem = ItemIndex;
            CommLogger.Error($"Current Focus Item: {CurrentFocusItem}");

            TextTileBase textBox = Button.GetElement("TextTile") as TextTileBase;
            if (textBox != null)
            {
                textBox.Show();
            }

            // With no ItemData, the voice guide is given an empty string.
            string ttsStr = "";

            if (null != ItemData)
                ConvertTTSStr(in ItemData.Tts, out ttsStr);

            TTSHelper.Instance.PlayVoiceGuide(ttsStr);
            CommLogger.Error("Focus Gained!!!");
            base.OnFocusGained();
            CommLogger.Error("Focus Gained!!!");
        }

        public override void OnFocusLost()
        {
            CommLogger.Error("Focus Lost!!!");
            TextTileBase textBox = Button.GetElement("TextTile") as TextTileBase;
            if (textBox != null)
            {
                textBox.Hide();
            }
            Button.KillFocus();
            base.OnFocusLost();
        }

        /// <summary>
        /// Drops the data reference, then destroys the button before its parent layout.
        /// </summary>
        public void OnDestory()
        {
            CommLogger.Error("OnDestory.............");
            if (ItemData != null) ItemData = null;
            DestroyUtility.DestroyView(ref Button);
            DestroyUtility.DestroyView(ref rootLayout);
        }
    }
}
