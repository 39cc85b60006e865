/*
 * Shows a popup on its own top layer asking the user to choose a TV source, with one focusable
 * tile per HDMI source for which the MBR service reports STB activity info. Both constructors run
 * OnCreate, which builds the layer, root layout, popup layout and bottom popup in that order and
 * fills the popup's custom area with tiles from the static source list. Pressing Return on one of
 * the first two tiles stores that source's type and name through MBRVconfUtil and then calls
 * OnDestory. OnDestory detaches the handlers, then unparents and disposes each view it created.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using FS = Tizen.TV.FLUX.Component;
using TextResource = Com.Quavilor.TV.Wizard.Hotplug.Text.TextResource;

namespace Tizen.TV.Service.Wizard.Activity
{
	/// <summary>
	/// Popup for setup with last source
	/// </summary>
	internal class Popup
	{
        private FS.RootLayout popupRootLayout = null;
        private FS.Layout popupLayout = null;
        private FS.PopupBottom popupBottom = null;
        private FS.Layout customLayout = null;
        private Layer popupLayer = null;

        private string RemveBtn = null;
        private string CancelBtn = null;
        private string CurrentFocus = null;

        /// <summary>
        /// m_vImageTile and m_vTileItem are filled together, so index i in both refers to the same
        /// tile and source; OnButtonClickEvent relies on that pairing.
        /// </summary>
        private List<FS.ImageTileBottom> m_vImageTile = new List<FS.ImageTileBottom>();
        private List<Prism.Source.SourceLayout> m_vTileItem = new List<Prism.Source.SourceLayout>();
        private int ItemIndex { get; set; } = 0;

        /// <summary>
        /// Static, so it is shared by all instances: the list constructor replaces it, and the
        /// parameterless constructor builds tiles from whatever list was stored last, or from an
        /// empty list if none was.
        /// </summary>
        private static List<Prism.Source.SourceLayout> m_vHdmiItemLayout = new List<Prism.Source.SourceLayout>();

        public Popup()
		{
            OnCreate();
        }

        public Popup(List<Prism.Source.SourceLayout> vHdmiItemLayout)
        {
            Tizen.TV.Service.CoBA.Common.FSLogger.Info("Create Popup");
            // ToList makes a new list, so later adds or removals on the caller's list do not
            // change which items the tiles are built from; the elements themselves are shared.
            m_vHdmiItemLayout = vHdmiItemLayout.ToList();
            for(int i = 0; i < vHdmiItemLayout.Count; i++)
            {
                Tizen.TV.Service.CoBA.Common.FSLogger.Info(string.Format("vHdmiItemLayout[{0}] : {1}", i, vHdmiItemLayout[i].sourceName));
                Tizen.TV.Service.CoBA.Common.FSLogger.Info(string.Format("m_vHdmiItemLayout[{0}] : {1}", i, m_vHdmiItemLayout[i].sourceName));
            }
            OnCreate();
        }

        private void OnDestoryTileButtonEvent()
		{
			OnDestory();
		}

        private void CreatePopupLayer()
        {
            Tizen.TV.Service.CoBA.Common.FSLogger.Info("CreatePopupLayer");
            popupLayer = new Layer();
            popupLayer.Name = "popupLayer";
            // RaiseToTop places the popup layer above the window's other layers once it is added.
            popupLayer.RaiseToTop();
            Window.Instance.AddLayer(popupLayer);
        }
        private void CreatePopupRootLayout()
        {
            popupRootLayout = new FS.RootLayout(popupLayer)
            {
                Name = "popupRootLayout",
            };
        }
        private void CreatePopupLayout()
        {
            popupLayout = new FS.Layout(FS.LayoutTypes.FULL)
            {
                Name = "popupLayout",
            };
            popupLayout.LayoutParam.ExpandWidthToUIArea = true;
            popupLayout.LayoutParam.Align = FS.Aligns.VCenter;
            popupRootLayout.Add(popupLayout);
            popupLayout.KeyEvent += OnPopupLayoutKeyEvent;
        }

        /// <summary>
        /// Returning false leaves every key unconsumed here, so it goes on to the focused tile and
        /// other handlers.
        /// </summary>
        private bool OnPopupLayoutKeyEvent(object sender, View.KeyEventArgs e)
        {
            return false;
        }

        /// <summary>
        /// The order matters: the root layout needs popupLayer, popupLayout is added into the root,
        /// and UpdateLayout runs last so it covers the popup and all its tiles.
        /// </summary>
        private void OnCreate()
        {
            CreatePopupLayer();
            CreatePopupRootLayout();
            CreatePopupLayout();

            // ButtonCount is 1, so index 0, used for the button text and the initial focus, is the
            // only button, the OK button.
            popupBottom = new FS.PopupBottom("P_PopupBasicBottom_01")
            {
                Name = "P_PopupBasicBottom_01",
                TitleText = TextResource.Resources.TV_SID_OOBE_CHOOSE_A_TV_SOURCE,
                MessageText = TextResource.Resources.TV_SID_OOBE_TV_CAN_PROVIDE_RECOMMENDATIONS_TV_SOURCE_SELECT_,
                ButtonCount = 1,
            };

            CreateCustomLayout();

            // Add customLayout to popupBottom
            popupBottom.AddToCustom(customLayout);

            popupBottom.SetButtonText(0, TextResource.Resources.COM_SID_OK);

            // Add popupBottom to popupLayout
            popupLayout.Add(popupBottom);

            // set focus to OK button
            popupBottom.FocusedButtonIndex = 0;
            popupBottom.ButtonEvent += OnPopupButtonEvent;

            popupRootLayout.UpdateLayout();
        }
        private void CreateCustomLayout()
        {
            customLayout = new FS.Layout(FS.LayoutTypes.VERTICAL)
            {
                UnitSizeWidth = 109,
                UnitSizeHeight = 30,
            };
            customLayout.LayoutParam.ItemGap = 10;
            customLayout.LayoutParam.Align = FS.Aligns.VCenter;

            // A source gets a tile only when GetActivityInfoBySourceForStb returns info for its
            // nSourceType; for example, with sources A, B and C where B has none, the tiles are A
            // and C, and m_vTileItem[1] is C.
            for (int i=0;i< m_vHdmiItemLayout.Count;i++)
            {
                int hdmi = m_vHdmiItemLayout[i].nSourceType;
                Tizen.TV.Service.CoBA.Common.FSLogger.Info(string.Format("nSourceType : {0}", hdmi));
                Tizen.TV.System.Mbr.ActivityInfoUnit t_lastInfo;
                Tizen.TV.System.Mbr.Mbr.GetActivityInfoBySourceForStb(hdmi, out t_lastInfo);
                if(t_lastInfo != null)
                {
                    // Create tile button
                    FS.ImageTileBottom tile = new FS.ImageTileBottom("C_ImageTileBottom_06")
                    {
                        Focusable = true,
                        UnitSize = new UnitSize(15, 30),
                        AdditionalInfo2MainImageResourceURL = m_vHdmiItemLayout[i].iconPath,
                        MainText = m_vHdmiItemLayout[i].sourceName
                    };

                    tile.KeyEvent += OnButtonClickEvent;
                    m_vImageTile.Add(tile);
                    m_vTileItem.Add(m_vHdmiItemLayout[i]);

                    // Add tile to vertical customLayout
                    customLayout.Add(tile);
                }
            }
        }
        

        private bool OnButtonClickEvent(object sender, View.KeyEventArgs e)
        {
            Tizen.TV.Service.CoBA.Common.FSLogger.Info("pressedKey:" + e.Key.KeyPressedName);
            // Only the Down state of the Return key acts, so the Up event of the same press falls
            // through to return false.
            if (e.Key.State == Key.StateType.Down && e.Key.KeyPressedName == "Return")
            {
                // sender is cast to the base tile type and compared by reference with the stored
                // tiles to find which one was pressed.
                FS.ImageTileBase imageTile = sender as FS.ImageTileBase;
                if (imageTile != null)
                {
                    Tizen.TV.Service.CoBA.Common.FSLogger.Info(string.Format("imageTile : {0}", imageTile));
                    // Only the first two tiles are handled and each is paired with the source item
                    // it was built from; a third tile returns false.
                    if (imageTile == m_vImageTile[0])
                    {
                        Tizen.TV.Service.CoBA.Common.FSLogger.Info("first imageTile's MainText : " + m_vImageTile[0].MainText);

                        // Set Pnp Hdmi Source information for Mbr application
                        Tizen.TV.App.Hotplug.Util.MBRVconfUtil.SetMBRPnpSource(m_vTileItem[0].nSourceType);
                        // Set Mso name for MBR application
                        Tizen.TV.App.Hotplug.Util.MBRVconfUtil.SetMBRPnpMsoName(m_vTileItem[0].sourceName);
                        // Destroying the popup right after storing both values removes the tiles,
                        // so one press selects exactly one source.
                        OnDestoryTileButtonEvent();
                        return true;
                    }
                    else if (imageTile == m_vImageTile[1])
                    {
                        Tizen.TV.Service.CoBA.Common.FSLogger.Info("second imageTile's MainText : " + m_vImageTile[1].MainText);
                        
                        // Set Pnp Hdmi Source information for Mbr application
                        Tizen.TV.App.Hotplug.Util.MBRVconfUtil.SetMBRPnpSource(m_vTileItem[1].nSourceType);
                        // Set Mso name for MBR application
                        Tizen.TV.App.Hotplug.Util.MBRVconfUtil.SetMBRPnpMsoName(m_vTileItem[1].sourceName);
                        OnDestoryTileButtonEvent();
                        return true;
                    }
                }
            }
            // Keys other than a Return press, and tiles after the first two, return false, so the
            // event is not marked handled.
            return false;
        }
        

        private void OnDestoryPopupEvent()
        {
            OnDestory();
        }

        private void OnPopupButtonEvent(object sender, FS.PopupBase.ButtonEventArgs e)
        {
        }


        public void OnDestory()
        {
            // Handlers are detached first, which needs popupBottom and popupLayout to still hold
            // the views OnCreate created.
            popupBottom.ButtonEvent -= OnPopupButtonEvent;
            popupLayout.KeyEvent -= OnPopupLayoutKeyEvent;

            // These checks use each view's conversion to bool; a view is unparented before Dispose
            // and its field is set to null afterwards.
            if (popupBottom)
            {
                popupBottom.Unparent();
                popupBottom.Dispose();
                popupBottom = null;
            }

            if (popupLayout)
            {
                popupLayout.Unparent();
                popupLayout.Dispose();
                popupLayout = null;
            }

            if (popupRootLayout)
            {
                popupRootLayout.Unparent();
                popupRootLayout.Dispose();
                popupRootLayout = null;
            }

            // The layer is a plain Layer checked against null; it is removed from Window.Instance
            // before disposal, undoing CreatePopupLayer.
            if (popupLayer != null)
            {
                Window.Instance.RemoveLayer(popupLayer);
                popupLayer.Dispose();
                popupLayer = null;
            }
        }
    }
}
