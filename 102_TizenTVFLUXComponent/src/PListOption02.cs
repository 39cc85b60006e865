/*
 * List option preset whose rows carry a 4x4 info tray with a check icon in their component area,
 * hidden at first, and whose row teardown destroys those children before disposing the row.
 */
using System.Collections.Generic;
using Tizen.NUI.Components;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.FLUX.Component
{
    public class PListOption02 : PListOption01
    {
        public PListOption02()
        {
        }

        internal override TextTileSingleLine CreateListItem()
        {
            var item = new TextTileSingleLine("C_TextTileSingleLine_02", true);
            item.ComponentAreaUnitSize = new UnitSize(4, 4);

            if (item.preset is TextTileSingleLinePresetBase textTileSingleLineBase)
            {
                // SubText1 is hidden, as in the base, and the tray is added only when the
                // component area exists.
                textTileSingleLineBase.SubText1?.Hide();

                if (textTileSingleLineBase.ComponentArea != null)
                {
                    var InfoTray = new InfoTray("C_InfoTray_01");

                    InfoTray.UnitSizeWidth = 4;
                    InfoTray.UnitSizeHeight = 4;
                    List<string> ResourceUrlList = new List<string>();
                    ResourceUrlList.Add(ResourceUtility.GetCommonResourcePath("i_icon_info_check"));
                    InfoTray.ResourceUrlList = ResourceUrlList;

                    textTileSingleLineBase.ComponentArea.Add(InfoTray);
                    // The whole area starts hidden; the tray is built once per row.
                    textTileSingleLineBase.ComponentArea.Hide();
                }
            }

            return item;
        }

        internal override void OnDestroyListItem(Component itemView)
        {
            if (itemView?.preset is TextTileSingleLinePresetBase textTileSingleLineBase)
            {
                if (textTileSingleLineBase.ComponentArea != null)
                {
                    // Always takes child 0 and stops when ChildCount reaches 0, so it depends on
                    // DestroyView detaching that child from ComponentArea.
                    while (textTileSingleLineBase.ComponentArea.ChildCount != 0)
                    {
                        var component = textTileSingleLineBase.ComponentArea.GetChildAt(0) as Tizen.NUI.BaseComponents.View;
                        DestroyUtility.DestroyView(ref component);
                    }
                }
            }
            // Disposed even when its preset is not a single-line text tile.
            itemView?.Dispose();
        }
    }
}
