using SQLite;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Versioning;
using System.Collections.Concurrent;

namespace Tizen.TV.Service.CoBA.Common
{
    public static class DBRetry
    {
        /// <summary>
        /// Retry count and wait in milliseconds. Five waits of 500 ms add up to 2.5 s.
        /// </summary>
        public const int COUNT = 5;
        public const int SLEEP_TIME = 500;
        /// <summary>
        /// Sizes are in bytes, for example 5 * 1024 * 1024 = 5,242,880.
        /// </summary>
        public const int DEVELOP_MAX_DB_SIZE = 5 * 1024 * 1024;        //5MB for developement
        public const int DEVELOP_AOT_MAX_DB_SIZE = 20 * 1024 * 1024;   //20MB for developement on AOT binary
        public const int MAX_DB_SIZE = 20 * 1024 * 1024;
    }

    /// <summary>
    /// An enumeration of DB Batch Processing Item Type
    /// </summary>
    public enum DBBPIType
    {
        None = 0,
        AddItem = 1,
        InsertItem = 2,
        UpdateItem = 3,
        RemoveItem = 4,
        MoveItem = 5,
        UpdateChild = 6,
        // Names the view-DB presentation (073) uses: its requests, and its notifier's batches (a root or
        // an added item is created, a removed item goes with its tree, a batch of changes updates the tree).
        ADD = AddItem, INSERT = InsertItem, UPDATE = UpdateItem, REMOVE = RemoveItem, MOVE = MoveItem,
        Create = AddItem, RemoveTree = RemoveItem, UpdateTree = UpdateChild,
        // Names the home presentation (072 with 011's src/CoBA) uses.
        // Its updates of items and of a tree are the ones the view-DB presentation (073) notifies.
        ENTITY = UpdateItem,
        ELEMENT = 21,
        MENUITEM = 22,
        CHILDENTITYLIST = UpdateTree,
        CHILDELEMENTLIST = 24,
        CHILDMENUITEMLIST = 25,
    }
}
