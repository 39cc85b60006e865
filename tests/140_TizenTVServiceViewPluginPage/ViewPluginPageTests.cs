using System.Collections.Generic;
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

        private static int FocusedItem(View page)
        {
            var lists = new List<Tizen.TV.FLUX.Component.Extension.NList>();
            Find(page, lists);
            lists[0].GetFocusedItemIndex(out int group, out int item);
            return item;
        }

        [Fact]
        public void PagePluginIsLoadedFromItsPackageAndShowsItsLayers()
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
            var manager = Singleton<ViewPluginPageManager>.GetInstance();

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
                manager.SetFocus(page, "default");
                TestInput.Frames(1500);
                page.SetFocus(true, null, false);
                TestInput.Frames(500);
                var tiles = new List<TileView>();
                Find(parent, tiles);
                var lists = new List<Tizen.TV.FLUX.Component.Extension.NList>();
                Find(parent, lists);
                if (type == "MultiMediaLayer")
                {
                    // The layer's row shows its tiles (of no installed tile type: empty tiles); Right moves the focus along it.
                    Assert.NotEmpty(tiles);
                    Assert.Equal(0, FocusedItem(parent));
                    TestInput.Press("Right");
                    TestInput.Frames(300);
                    Assert.Equal(1, FocusedItem(parent));
                }
                else
                {
                    // The system pages build their frame: the menu page its top-menu list, the settings page its partial frame.
                    Assert.Equal(type == "SysMultiLayer" ? 1 : 0, lists.Count);
                    Assert.NotEmpty(((View)parent).Children);
                }
                page.Stop(false);
                manager.Hide(page);
                manager.Destroy(page);
                TestInput.Frames(100);
            }
            SynchronizationContext.SetSynchronizationContext(previous);
        }
    }
}
