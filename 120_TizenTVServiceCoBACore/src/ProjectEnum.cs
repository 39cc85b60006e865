using System;

namespace Tizen.TV.Service.CoBA.Core
{
    /// <summary>
    /// Component Lifecycle Event Type
    /// </summary>
    public enum CompEventType
    {

        /// <summary>
        /// CompEventType Begin
        /// </summary>
        Begin = Focused,
        /// <summary>
        /// CompEventType Focused
        /// </summary>
        Focused = 1,
        /// <summary>
        /// CompEventType Unfocused
        /// </summary>
        Unfocused = 2,
        /// <summary>
        /// CompEventType Selected
        /// </summary>
        Selected = 3,
        /// <summary>
        /// CompEventType Run
        /// </summary>
        Run = 4,
        /// <summary>
        /// CompEventType MenuSet
        /// </summary>
        MenuSet = 5,
        /// <summary>
        /// CompEventType AddItem
        /// </summary>
        AddItem = 6,
        /// <summary>
        /// CompEventType UpdateItem
        /// </summary>
        UpdateItem = 7,
        /// <summary>
        /// CompEventType InsertItem
        /// </summary>
        InsertItem = 8,
        /// <summary>
        /// CompEventType Show
        /// </summary>
        Show = 9,
        /// <summary>
        /// CompEventType Hide
        /// </summary>
        Hide = 10,
        /// <summary>
        /// CompEventType Max
        /// </summary>
        Max,
        // Names the Source component (010) uses.
        SHOW = Show,
        HIDE = Hide,
    }
    /// <summary>
    /// Commpent Notify Type
    /// </summary>
    public enum CompNotifyType
    {
        /// <summary>
        /// CompNotifyType Run
        /// </summary>
        Run = 11,
        /// <summary>
        /// CompNotifyType Exit
        /// </summary>
        Exit = 12,
        /// <summary>
        /// CompNotifyType MenuSelected
        /// </summary>
        MenuSelected = 13,
        /// <summary>
        /// CompNotifyType Create
        /// </summary>
        Create = 14,
        /// <summary>
        /// CompNotifyType Max
        /// </summary>
        Max = 15,
        /// <summary>
        /// End is an alias of Max, so both are 15 and compare equal. A switch cannot have a case
        /// for each, and ToString may return either name. Notify values 11–14 sit just above
        /// CompEventType's 1–10, so the two ranges do not overlap.
        /// </summary>
        End = Max,
        /// <summary>
        /// CompNotifyType ADD (a component joined its parent)
        /// </summary>
        ADD = 16,
        /// <summary>
        /// CompNotifyType DELETE (a component left its parent)
        /// </summary>
        DELETE = 17,
    }

    /// <summary>
    /// Version checker for upper layer
    /// </summary>
    public enum VCAction
    {
        /// <summary>
        /// Action None
        /// </summary>
        None,
        /// <summary>
        /// Component Select
        /// </summary>
        CompSelect,
        /// <summary>
        /// Component SetFocus
        /// </summary>
        CompSetFocus,
        /// <summary>
        /// Component Custom
        /// </summary>
        CompCustom,
        /// <summary>
        /// Focused Component ShowMenu
        /// </summary>
        FocusedCompShowMenu,
        /// <summary>
        /// Focused Component SelectMenu
        /// </summary>
        FocusedCompSelectMenu,
        /// <summary>
        /// Layer Set Focus
        /// </summary>
        LayerSetFocus,
        /// <summary>
        /// Layer Select
        /// </summary>
        LayerSelect,
        /// <summary>
        /// Toast Exception
        /// </summary>
        ToastException,
    }

    /// <summary>
    /// Change Type
    /// </summary>
    public enum ChangeType
    {
        /// <summary>
        /// Action Clear
        /// </summary>
        Clear,
        /// <summary>
        /// Action Init
        /// </summary>
        Init,
        /// <summary>
        /// Action Add
        /// </summary>
        Add,
        /// <summary>
        /// Action Insert
        /// </summary>
        Insert,
        /// <summary>
        /// Action Move
        /// </summary>
        Move,
        /// <summary>
        /// Action Remove
        /// </summary>
        Remove,
        /// <summary>
        /// Action Rename
        /// </summary>
        Rename,
        /// <summary>
        /// Action Inserted (told after an insert is placed, by CoBA2's media launcher)
        /// </summary>
        Inserted,
        // Names the home Media service (069) notifies with (a source tile renamed in place is reset).
        MOVED = Move, DELETED = Remove, INSERTED = Inserted, RESETED = Rename,

    }

}
