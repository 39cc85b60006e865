/*
 * Finds which item of a horizontal list is on screen, by comparing each item's screen-space X span
 * with the container's span. Both public methods build the same boundary pair and pass each item
 * that is not null and has a component to IsItemVisible. The first scans by plain index, and the
 * loop variant walks the list circularly from a given start. Both return -1 when an input is null,
 * the list is empty or no item qualifies.
 */
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;

namespace Tizen.TV.FLUX.Component.Extension
{
    /// @addtogroup CapiTvFluxComponentExtensionModule
    /// @{
    internal class ListHVisibilityChecker : IVisibilityChecker
    {
        public ListHVisibilityChecker()
        {
        }

        /// <summary>
        /// Find visible item index
        /// </summary>
        /// <param name="items">A list of the items to search across</param>
        /// <param name="container">Boundary of viewer</param>
        /// <param name="completeVisible">A flag for searching complete visible item or not</param>
        /// <param name="backwardIteration">A flag for searching items backward or not</param>
        /// <returns>Visible item where checking integrity is passed</returns>
        public virtual int FindVisibleItemIndex(List<NListItem> items, View container, float widthScaleValue, bool completeVisible = false, bool backwardIteration = false)
        {
            if (container == null || items == null)
                return -1;

            // Only the width is scaled and the X position is not; both ends are truncated to int.
            // Example: X=100, SizeWidth=800 and scale 1.5 give 100..1300.
            int boundaryStart = (int)(container.ScreenPosition.X);
            int boundaryEnd = (int)(container.ScreenPosition.X + container.SizeWidth * widthScaleValue);

            if (backwardIteration)
            {
                // Walking from the end means the highest visible index is returned, which is the
                // rightmost one if items are in screen order.
                for (int i = items.Count - 1; i >= 0; i--)
                {
                    var item = items[i];
                    if (item == null || item.comp == null)
                        continue;
                    if (IsItemVisible(boundaryStart, boundaryEnd, item, widthScaleValue, completeVisible))
                        return i;
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var item = items[i];
                    if (item == null || item.comp == null)
                        continue;
                    if (IsItemVisible(boundaryStart, boundaryEnd, item, widthScaleValue, completeVisible))
                        return i;
                }
            }
            return -1;
        }

        public virtual int FindLoopVisibleItemIndex(List<NListItem> items, View container, float widthScaleValue, int firstIndex, int lastIndex, bool completeVisible = false, bool backwardIteration = false)
        {
            if (container == null || items == null)
                return -1;

            int boundaryStart = (int)(container.ScreenPosition.X);
            int boundaryEnd = (int)(container.ScreenPosition.X + container.SizeWidth * widthScaleValue);

            if (backwardIteration)
            {
                // With an empty list the loop never runs, so the modulo by Count is never reached.
                for (int i = 0; i < items.Count; i++)
                {
                    // Adding Count keeps the left operand non-negative when lastIndex is at least
                    // 0. Example: Count 5 and lastIndex 1 visit 1, 0, 4, 3, 2.
                    var item = items.ElementAtOrDefault((lastIndex - i + items.Count) % items.Count);
                    if (item == null || item.comp == null)
                        continue;
                    if (IsItemVisible(boundaryStart, boundaryEnd, item, widthScaleValue, completeVisible))
                        return (lastIndex - i + items.Count) % items.Count;
                }
            }
            else
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Example: Count 5 and firstIndex 3 visit 3, 4, 0, 1, 2, so every item is
                    // checked once.
                    var item = items.ElementAtOrDefault((i + firstIndex) % items.Count);
                    if (item == null || item.comp == null)
                        continue;
                    if (IsItemVisible(boundaryStart, boundaryEnd, item, widthScaleValue, completeVisible))
                        return (i + firstIndex) % items.Count;
                }
            }
            return -1;
        }

        private bool IsItemVisible(int boundaryStart, int boundaryEnd, NListItem item, float widthScaleValue, bool completeVisible = false)
        {
            int itemStart = (int)((item.comp).ScreenPosition.X);
            // The item's right edge uses the same width scale as the container.
            int itemEnd = (int)(itemStart + (item.comp).SizeWidth * widthScaleValue);
            // Complete mode needs the item wholly inside the range. Partial mode needs overlap,
            // and an item ending exactly at boundaryStart still counts. Example: range 100..1300
            // with item 1250..1400 passes partial but fails complete.
            if (completeVisible)
                return (boundaryStart <= itemStart) && !(itemEnd > boundaryEnd);
            else
                return (boundaryStart <= itemEnd) && (itemStart < boundaryEnd);
        }

    }
    /// @}
}
