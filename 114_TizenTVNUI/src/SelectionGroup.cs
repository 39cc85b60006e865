using System.Collections.Generic;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// A group of selections (check boxes, radio buttons): keeps them in order and calls
    /// SelectionHandler with a selection whenever it becomes checked, so a derived group can
    /// uncheck the others.
    /// </summary>
    public class SelectionGroup
    {
        /// <summary>
        /// The selections of the group, in the order they were added.
        /// </summary>
        protected List<Selection> itemGroup = new List<Selection>();

        /// <summary>
        /// The number of selections in the group.
        /// </summary>
        public int Count => itemGroup.Count;

        /// <summary>
        /// The index of a selection in the group, -1 when it is not in it.
        /// </summary>
        public int GetIndex(Selection selection)
        {
            return itemGroup.IndexOf(selection);
        }

        /// <summary>
        /// Adds a selection; a selection already in the group is not added twice.
        /// </summary>
        protected void AddSelection(Selection selection)
        {
            if (selection == null || itemGroup.Contains(selection))
            {
                return;
            }
            itemGroup.Add(selection);
            selection.StateChangeEvent += OnSelectionStateChanged;
        }

        /// <summary>
        /// Removes a selection from the group.
        /// </summary>
        protected void RemoveSelection(Selection selection)
        {
            if (selection != null && itemGroup.Remove(selection))
            {
                selection.StateChangeEvent -= OnSelectionStateChanged;
            }
        }

        /// <summary>
        /// Called with a selection of the group that became checked.
        /// </summary>
        protected virtual void SelectionHandler(Selection selection)
        {
        }

        private void OnSelectionStateChanged(object sender, Selection.StateChangeEventArgs e)
        {
            Selection selection = sender as Selection;
            if (selection != null && e.EventType == Selection.SelectionEventType.CheckChanged && selection.CheckState)
            {
                SelectionHandler(selection);
            }
        }
    }
}
