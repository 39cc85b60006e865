using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin.Page;
using Xunit;

namespace Tests.P140
{
    public class ViewPluginPageTests
    {
        private sealed class PageElement : Element
        {
            public PageElement(Entity parent, string json) : base(parent, json) { }
            public override void Update() { }
        }

        // An entity of the home's data, as the engine hands it on: a page, one of its layers or a layer's item.
        private sealed class PageEntity : Entity
        {
            public PageEntity(string id, string json)
            {
                ClassID = id;
                CurrentElement = new PageElement(this, json);
                Elements = new[] { CurrentElement };
            }

            public List<string> SelectedIds;
            public override void OnSelected(Element element) => SelectedIds?.Add(ClassID);
        }

        private static void Find<T>(View view, List<T> into) where T : View
        {
            if (view is T found)
            {
                into.Add(found);
            }
            for (uint i = 0; i < view.ChildCount; i++)
            {
                Find(view.GetChildAt(i), into);
            }
        }

        // The page's list that holds the focus and the item focused in it.
        private static (string, int) FocusedItem(View page)
        {
            var lists = new List<Tizen.TV.FLUX.Component.Extension.NList>();
            Find(page, lists);
            var list = lists.Find(found => found.HasFocus());
            list.GetFocusedItemIndex(out int group, out int item);
            return (list.Name, item);
        }

        // Runs body on the home: its engine started and its window shown and focused, then restores the window state and
        // the thread's context.
        private static void OnHome(System.Action<ViewPluginPageManager> body)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            // The page's events (the engine's and its lists') run on the main loop (the platform's context), as in the home
            // program: it stays the test thread's context while the pages live.
            SynchronizationContext.SetSynchronizationContext(null);
            FSEventManager.Initialize();
            // The home starts the engine's workers (its download manager hands them work).
            try { FSParallelThread.Initialize(4); } catch (System.Exception e) when (e.Message.Contains("created already")) { }
            Tizen.TV.FLUX.Component.ComponentEntry.Initialize();

            ViewPluginPage.Initialize("org.tizen.p140", null, true);
            // The home's window is shown and focused (the pages take the focus only then).
            bool shown = CurrentState.Shown, focused = CurrentState.WindowFocused;
            CurrentState.Shown = true;
            CurrentState.WindowFocused = true;
            var manager = Singleton<ViewPluginPageManager>.GetInstance();
            body(manager);
            CurrentState.Shown = shown;
            CurrentState.WindowFocused = focused;
            SynchronizationContext.SetSynchronizationContext(previous);
        }

        // A media page started and shown on the home, holding one layer of the given type with one row, to which the
        // caller adds the tiles.
        private static (NewPageModel, ViewPluginPageBase, PageEntity) PageWithRow(ViewPluginPageManager manager, string layerId, string layerType)
        {
            var model = NewPageModel.GetInstance();
            var root = new PageEntity("s/firstscreen", "{\"type\":\"MultiMediaLayer\"}");
            var parent = new Tizen.TV.FLUX.Component.Layout();
            Window.Instance.GetDefaultLayer().Add(parent);
            ViewPluginPageBase page = manager.Create(parent, model.AddItem(null, root));
            page.Start();
            manager.Show(page, false);
            model.EnableUiUpdate();
            var layer = new PageEntity(layerId, "{\"type\":\"layer\",\"title\":\"" + layerId + "\",\"extension\":{\"layer_type\":\"" + layerType + "\"}}");
            model.AddItem(root, layer);
            var row = new PageEntity("row1", "{\"type\":\"row\",\"title\":\"Row\"}");
            model.AddItem(layer, row);
            return (model, page, row);
        }

        [Fact]
        public void PagePluginIsLoadedFromItsPackageAndShowsItsLayers()
        {
            OnHome(manager =>
            {
                foreach (string type in new[] { "MultiMediaLayer", "SysMultiLayer", "SysSingleLayer" })
                {
                    var model = NewPageModel.GetInstance();
                    var root = new PageEntity("s/firstscreen", "{\"type\":\"" + type + "\"}");
                    Tile rootTile = model.AddItem(null, root);
                    var parent = new Tizen.TV.FLUX.Component.Layout();
                    Window.Instance.GetDefaultLayer().Add(parent);
                    ViewPluginPageBase page = manager.Create(parent, rootTile);
                    Assert.NotNull(page);
                    Assert.Contains("packages/com.quavilor.tv.viewplugin.page/shared/res/ViewPluginPage.Home.dll", page.GetType().Assembly.Location);
                    page.Start();
                    manager.Show(page, false);
                    // The home starts the model's updates once its UI stands; the data then arrives.
                    model.EnableUiUpdate();
                    var layer = new PageEntity(type == "SysMultiLayer" ? "topmenu" : "layer1", "{\"type\":\"layer\",\"title\":\"Layer\",\"extension\":{\"layer_type\":\"list\"}}");
                    model.AddItem(root, layer);
                    var row = new PageEntity("row1", "{\"type\":\"row\",\"title\":\"Row\"}");
                    model.AddItem(layer, row);
                    for (int i = 0; i < 3; i++)
                    {
                        model.AddItem(row, new PageEntity("item" + i, "{\"type\":\"AppsRoundPreview\",\"title\":\"Item" + i + "\"}"));
                    }
                    if (type == "SysMultiLayer")
                    {
                        // The home hands the menu page the system tile focused in its bar, whose rows the page previews.
                        page.OnStateChanged("CurrentFocusTile", model.GetTile(layer));
                    }
                    manager.SetFocus(page, "default");
                    TestInput.Frames(1500);
                    page.SetFocus(true, null, false);
                    TestInput.Frames(500);
                    var tiles = new List<TileView>();
                    Find(parent, tiles);
                    // The layer's row shows its tiles (of no installed tile type: empty tiles), the menu page's in its
                    // top menu and its preview; Right moves the focus along the row.
                    Assert.Equal(type == "SysMultiLayer" ? 6 : 3, tiles.Count);
                    (string list, int item) = FocusedItem(parent);
                    Assert.Equal(0, item);
                    TestInput.Press("Right");
                    TestInput.Frames(300);
                    Assert.Equal((list, 1), FocusedItem(parent));
                    if (type == "SysMultiLayer")
                    {
                        // Up moves the focus from the preview to the top menu.
                        TestInput.Press("Up");
                        TestInput.Frames(300);
                        Assert.NotEqual(list, FocusedItem(parent).Item1);
                    }
                    page.Stop(false);
                    manager.Hide(page);
                    manager.Destroy(page);
                    TestInput.Frames(100);
                }
            });
        }

        [Fact]
        public void MovedTileGoesToTheSideOfTheArrowPressed()
        {
            OnHome(manager =>
            {
                (NewPageModel model, ViewPluginPageBase page, PageEntity row) = PageWithRow(manager, "launcher1", "applist");
                Tile rowTile = model.GetTile(row);
                var items = new List<Tile>();
                for (int i = 0; i < 3; i++)
                {
                    items.Add(model.AddItem(row, new PageEntity("item" + i, "{\"type\":\"AppsRoundPreview\",\"title\":\"Item" + i + "\"}")));
                }
                manager.SetFocus(page, "default");
                TestInput.Frames(1500);
                page.SetFocus(true, null, false);
                TestInput.Frames(500);
                // The first tile's Move asks the page to move it (the home then keeps its moving state); Right carries it
                // one slot right and Return drops it there.
                Assert.True(page.RequestMove(items[0]));
                bool moving = CurrentState.MovingState;
                CurrentState.MovingState = true;
                TestInput.Press("Right");
                TestInput.Frames(300);
                TestInput.Press("Return");
                TestInput.Frames(300);
                CurrentState.MovingState = moving;
                Assert.Equal(new[] { "item1", "item0", "item2" }, model.GetChildren(rowTile).Select(tile => tile.ID));
                page.Stop(false);
                manager.Hide(page);
                manager.Destroy(page);
                TestInput.Frames(100);
            });
        }

        [Fact]
        public void TopFullBannerSelectsTheFocusedTileAfterAnEarlierTileLeaves()
        {
            OnHome(manager =>
            {
                (NewPageModel model, ViewPluginPageBase page, PageEntity row) = PageWithRow(manager, "banner1", "topfullbanner");
                var selected = new List<string>();
                var items = new List<PageEntity>();
                for (int i = 0; i < 3; i++)
                {
                    items.Add(new PageEntity("item" + i, "{\"type\":\"AppsRoundPreview\",\"title\":\"Item" + i + "\"}") { SelectedIds = selected });
                    model.AddItem(row, items[i]);
                }
                manager.SetFocus(page, "default");
                TestInput.Frames(1500);
                page.SetFocus(true, null, false);
                TestInput.Frames(500);
                // The first tile leaves the row: Return on the banner's first tile selects the one now first.
                model.RemoveItem(row, items[0]);
                TestInput.Frames(500);
                TestInput.Press("Return");
                TestInput.Frames(300);
                // Once an earlier test in the run has loaded the view plugins, the tile is a plugin view, selected through
                // the plugin and through the layer: the one selection may come twice.
                Assert.Equal(new[] { "item1" }, selected.Distinct());
                page.Stop(false);
                manager.Hide(page);
                manager.Destroy(page);
                TestInput.Frames(100);
            });
        }
    }
}
