/*
 * Exercises the SQLite business store on a fresh database file for each test. Entities, their
 * elements and a menu item are written as a small tree, then read back, joined and deleted. A
 * parent keeps its children's order as an underscore-separated list of UIDs, so the tests also
 * check inserting into and removing from such lists. The constructor points the process-wide path
 * at a new directory and creates the tables. Dispose clears the path and deletes the directory.
 */
using System;
using System.IO;
using System.Linq;
using SQLite;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BusinessData;
using Tizen.TV.Service.CoBA.Common;
using Xunit;

namespace Tests.P118
{
    /// <summary>
    /// The last element becomes the current one. With no element JSON, CurrentElement is null.
    /// </summary>
    internal class TileEntity : Entity
    {
        public TileEntity(string classId, params string[] elementJson)
        {
            ClassID = classId;
            Elements = elementJson.Select(json => (Element)new TileElement(this, json)).ToArray();
            CurrentElement = Elements.LastOrDefault();
        }
    }

    internal class TileElement : Element
    {
        public TileElement(Entity parent, string json) : base(parent, json) { }

        public override void Update() { }
    }

    internal class TileMenu : MenuItem
    {
        public TileMenu(string id, string title)
        {
            ID = id;
            Title = title;
        }

        public override void Update() { }
    }

    // CCDB.PATH is process-wide: these run one at a time with the other tests that call the privilege check.
    [Collection("Cynara grants")]
    public class BusinessDBTests : IDisposable
    {
        /// <summary>
        /// The GUID's "N" form is 32 hex digits without hyphens, so each test instance gets its own
        /// directory.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "p118-" + Guid.NewGuid().ToString("N"));
        private readonly SQLiteBusinessDB db;

        public BusinessDBTests()
        {
            Directory.CreateDirectory(dir);
            // The path must be set before the store is created and the tables are made.
            CCDB.PATH = Path.Combine(dir, "sqlite.db");
            db = new SQLiteBusinessDB();
            // ControlDB creates a table once per process; this file is new to it.
            db.CreateTables(null);
        }

        public void Dispose()
        {
            CCDB.PATH = null;
            Directory.Delete(dir, true);
        }

        // Root with two children stored in the order second, first; first has a default element and one more with a menu.
        private (int root, int first, int second, int element) WriteTree()
        {
            var first = new TileEntity("first", "{\"a\":1}", "{\"b\":2}");
            using (var handler = new ControlDBHandler())
            {
                // Parent 0 marks the root. CreateEntityData returns the stored row, while
                // CreateEntity below returns only the UID.
                TableEntity root = db.CreateEntityData(handler, 0, new TileEntity("root"));
                TableEntity dbFirst = db.CreateEntityData(handler, root.UID, first);
                int second = db.CreateEntity(handler, root.UID, new TileEntity("second", "{\"c\":3}"));
                // Inserting first's UID at an offset equal to the length of second's UID puts it
                // after second's token. For example, list "5" with UID 3 at offset 1 gives "5_3".
                // The stored order is therefore second, first.
                root.childEntityList = db.InsertUIDToList(second.ToString(), second.ToString().Length, dbFirst.UID);
                db.UpdateEntity(handler, root);

                // The first element is stored but left out of the child list. It is read back
                // later with UID 0 as the entity's default element.
                db.CreateElementData(handler, dbFirst, first.Elements[0]);
                TableElement element = db.CreateElementData(handler, dbFirst, first.Elements[1]);
                dbFirst.childElementList = element.UID.ToString();
                db.UpdateEntity(handler, dbFirst);

                // CreateMenuItem returns the new UID, which becomes the element's menu list. The
                // count is set to match.
                element.childMenuItemList = db.CreateMenuItem(handler, dbFirst.UID, element.UID, new TileMenu("menu.remove", "Remove")).ToString();
                element.menuItemCount = 1;
                db.UpdateElement(handler, element);
                handler.UpdateTransactionStatus(SQLite3.Result.OK);
                return (root.UID, dbFirst.UID, second, element.UID);
            }
        }

        [Fact]
        public void EntityTreeIsReadBackInItsStoredOrder()
        {
            var ids = WriteTree();

            using (var handler = new ControlDBHandler())
            {
                var children = db.GetSortedChildEntityList(handler, ids.root);
                // Children come back in the order of the stored list, not the order they were
                // created.
                Assert.Equal(new[] { "second", "first" }, children.Select(e => e.componentID));
                // elementIndex 1 for first matches its second element being the current one.
                Assert.Equal(1, children[1].elementIndex);

                var elements = db.GetSortedChildElementList(handler, children[1]);
                // The default element comes first with UID 0, followed by the stored row.
                Assert.Equal(new[] { 0, ids.element }, elements.Select(e => e.UID));
                Assert.Equal(new[] { "{\"a\":1}", "{\"b\":2}" }, elements.Select(e => e.UIJson));

                var menu = db.GetSortedChildMenuItemList(handler, children[1], ids.element);
                Assert.Equal("Remove", Assert.Single(menu).Title);
            }
        }

        [Fact]
        public void JoinedElementListHoldsEachChildsDefaultElementAndTheStoredRows()
        {
            var ids = WriteTree();

            using (var handler = new ControlDBHandler())
            {
                var elements = db.GetElementListJoinedByTable(handler, ids.root);
                // Each of the two children contributes a default element with UID 0, so two zeros
                // appear. The stored row is present as well.
                Assert.Equal(2, elements.Count(e => e.UID == 0));
                Assert.Contains(elements, e => e.UID == ids.element);
            }
        }

        [Fact]
        public void DeletedChildEntityLeavesItsParentsListWithItsRows()
        {
            var ids = WriteTree();

            using (var handler = new ControlDBHandler())
            {
                // Deleting first removes its UID from the root's list, leaving only second's
                // token. It also removes the entity, its elements and its menu items.
                db.DeleteEntity(handler, ids.first, true);

                Assert.Equal(ids.second.ToString(), db.GetChildEntityList(handler, ids.root));
                Assert.Null(db.GetEntity(handler, ids.first));
                Assert.Empty(db.GetMenuItemListOfEntity(handler, ids.first));
                Assert.DoesNotContain(db.GetElementList(handler), e => e.entityUID == ids.first);
            }
        }

        [Fact]
        public void DeletedElementLowersTheCountAndLeavesTheList()
        {
            var ids = WriteTree();

            using (var handler = new ControlDBHandler())
            {
                TableEntity first = db.GetEntity(handler, ids.first);
                db.DeleteElement(handler, first, db.GetElement(handler, first, ids.element));

                first = db.GetEntity(handler, ids.first);
                // The element count drops from 2 to 1 and the child list becomes an empty string.
                // Only the default element's JSON remains, and the menu item attached to the
                // deleted element is gone.
                Assert.Equal(1, first.elementCount);
                Assert.Equal("", first.childElementList);
                Assert.Equal(new[] { "{\"a\":1}" }, db.GetElementListOfEntity(handler, first).Select(e => e.UIJson));
                Assert.Empty(db.GetMenuItemListOfEntity(handler, ids.first));
            }
        }

        [Theory]
        [InlineData("12_345", 0, 9, "9_12_345")]
        [InlineData("12_345", 2, 9, "12_9_345")]
        [InlineData("12_345", 6, 9, "12_345_9")]
        public void UidIsInsertedAtACharacterOffset(string list, int offset, int uid, string expected)
        {
            Assert.Equal(expected, db.InsertUIDToList(list, offset, uid));
        }

        [Theory]
        [InlineData("12_345_7", 12, "345_7")]
        [InlineData("12_345_7", 345, "12_7")]
        [InlineData("12_345_7", 7, "12_345")]
        [InlineData("7", 7, "")]
        [InlineData("12_345", 1, null)]
        public void UidIsRemovedAsAWholeToken(string list, int uid, string expected)
        {
            Assert.Equal(expected, db.RemoveUIDFromList(list, uid));
        }
    }
}
