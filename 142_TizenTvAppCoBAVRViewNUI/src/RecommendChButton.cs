/*
 * Builds one focusable recommended-channel tile: a bottom-centred relative layout holding a 23 by
 * 23 ImageTileOverlay that shows the channel icon. OnUpdate sets the icon and title, hides the
 * text tile and writes the spoken string into the given data. Focus shows the text tile, restarts
 * the exit timer and reads the ItemData field's Tts aloud, and focus loss hides the text again.
 * OnDestory releases the two views.
 */
using System;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using VirtualRemoteTextResources;

using static Tizen.Tv.App.CoBA.VRView.NUI.ResourceDef;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    /// <summary>
    /// RecommendChannelButton
    /// </summary>
    class RecommendChButton : Component
    {
        /// <summary>
        /// Current Focus Item
        /// </summary>
        public int CurrentFocusItem { get; set; } = 0;

        /// <summary>
        /// Item Index
        /// </summary>
        public int ItemIndex { get; set; } = 0;

        /// <summary>
        /// Read on focus for the voice guide; OnUpdate takes its data as a parameter and does not
        /// assign this field.
        /// </summary>
        public ChannelData ItemData = null;

        private Layout rootLayout = null;

        /// <summary>
        /// The main button.
        /// </summary>
        public ImageTileOverlay Button = null;

        public RecommendChButton()
        {
            OnCreate();
        }

        public void OnUpdate(ChannelData ItemData, int itemIndex)
        {

            // Icon comes straight from IconUrl; a null Title leaves the previous MainText in
            // place.
            Button.MainImageResourceURL = ItemData?.IconUrl;
            
            if (ItemData?.Title != null)
            {
                Button.MainText = ItemData?.Title;
            }
            
            TextTileBase test = Button.GetElement("TextTile") as TextTileBase;
            if (test != null)
            {
                // Text tile stays hidden until the tile gains focus.
                test.Hide();
            }
           
            CommLogger.Error("---------------------->>>>" + Button.MainImageResourceURL + " " + ItemData?.Title);
            if (ItemData != null)
            {
                // Spoken string is ChNumber then MainText, e.g. "11" and "Movies" give "11
                // Movies".
                ItemData.Tts = ItemData?.ChNumber + " " + Button.MainText;
            }
         
            Button.UpdateLayout();
        }

        /// <summary>
        /// OnCreate
        /// </summary>
        public void OnCreate()
        {
            // Fixed 23-unit width matching the Button's 23 by 23 size.
            UnitSizeWidth = 23;
            Focusable = true;

            rootLayout = new Layout(LayoutTypes.RelativeLayout);
            rootLayout.LayoutParam.Align = Aligns.BottomCenter;
            this.Add(rootLayout);
            
            // Button itself is not focusable; this component takes focus and passes it on with
            // SetFocus in OnFocusGained.
            Button = new ImageTileOverlay("C_ImageTileOverlay_01")
            {
                UnitSize = new UnitSize(23, 23),
                CheckBoxVisibility = false,
                Focusable = false,
            };
            
            rootLayout.Add(Button);
        }

        public override void UpdateLayout()
        {
            base.UpdateLayout();
            // Root layout follows the component size so the Button stays bottom-centred.
            rootLayout.UnitSize = UnitSize;
            rootLayout.UpdateLayout();
        }

        /// <summary>
        /// 是不数据类型：数字-名称
        /// </summary>
        /// <param name="ttsIn"></param>
        /// <param name="ttsOut"></param>
        private void ConvertTTSStr(in string ttsIn, out string ttsOut)
        {
            // Same dash handling as ChTileButton.ConvertTTSStr: "11-2" becomes "11", the localized
            // dash word, then "2". ttsIn must not be null.
            ttsOut = ttsIn;

            if (ttsIn.Contains("-")) // 判断 频道- 的时候输出
            {
                string strDash = Resources.ResourceManager.GetString("TV_SID_DASH_TTS", Resources.Culture);
                ttsOut = ttsIn.Replace("-", " " + strDash + " ");
            }
        }

        /// <summary>
        /// When the ListItem gains focus, it will be called.
        /// </summary>
        public override void OnFocusGained()
        {
            CommLogger.Error("Focus Gained!!!");
            ExitTimer.Instance.OnStartTimer(ResourceDef.KeyPressSeconds, ExitTimer.TimerExitType.NORMAL_EXIT);

            Button.SetFocus();

            CurrentFocusItem = ItemIndex;
            CommLogger.Error($"Current Focus Item: {CurrentFocusItem}");

            TextTileBase test = Button.GetElement("TextTile") as TextTileBase;
            if (test != null)
            {
                // The text tile is shown only while the tile has focus.
                test.Show();
            }
            string ttsStr = "";

            if (ItemData != null)
            {
                ConvertTTSStr(ItemData.Tts, out ttsStr);
            }

            TTSHelper.Instance.PlayVoiceGuide(ttsStr);

            CommLogger.Error("Focus Gained!!!");

            base.OnFocusGained();

            CommLogger.Error("Focus Gained!!!");
        }

        /// <summary>
        /// When the ListItem lost focus, it will be called.
        /// </summary>
        public override void OnFocusLost()
        {
            CommLogger.Error("Focus Lost!!!");
            TextTileBase test = Button.GetElement("TextTile") as TextTileBase;
            if (test != null)
            {
                test.Hide();
            }
            Button.KillFocus();
            base.OnFocusLost();
        }

        public void OnDestory()
        {
            CommLogger.Error("OnDestory.............");
            if (ItemData != null) ItemData = null;
            // Button is destroyed before rootLayout; this class subscribes to no events, so none
            // are removed.
            DestroyUtility.DestroyView(ref Button);
            DestroyUtility.DestroyView(ref rootLayout);
        }
    }
}
