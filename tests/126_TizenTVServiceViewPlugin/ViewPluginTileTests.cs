/*
 * Loads view plug-ins from their installed packages and drives their tiles through the plug-in
 * manager, checking the results in the NUI view tree. The first test initializes the event
 * manager, the FLUX components and then the ViewPlugin framework. It polls until each plug-in type
 * verifies, creates tiles under views on the default layer, and sends focus, select and update,
 * reading back texts and the callbacks the test tile records. The tree helpers walk a view depth
 * first, and Until pumps frames between checks. The second test builds a separate manager and
 * checks that its start writes the plug-in cache.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Xunit;

namespace Tests.P126
{
    public class ViewPluginTileTests
    {
        /// <summary>
        /// Minimal element that only passes its parent and UI JSON to the base; Update does
        /// nothing.
        /// </summary>
        private sealed class AppElement : Element
        {
            public AppElement(Entity parent, string json) : base(parent, json) { }
            public override void Update() { }
        }

        // A tile of a data source, as the engine hands it on: its element's UI JSON names the plug-in type.
        private sealed class AppTile : Entity
        {
            /// <summary>
            /// Holds the callbacks in arrival order; both the callbacks and the test's polling take
            /// its lock.
            /// </summary>
            public readonly List<string> Got = new List<string>();

            public AppTile(string json)
            {
                ClassID = "apps";
                InstanceID = "1";
                Set(json);
            }

            /// <summary>
            /// Replaces the current element and the Elements array with one new element, so the
            /// plug-in's next Update reads the new JSON.
            /// </summary>
            public void Set(string json)
            {
                CurrentElement = new AppElement(this, json);
                Elements = new[] { CurrentElement };
            }

            public override void OnFocused(Element element) { lock (Got) Got.Add("focused"); }
            /// <summary>
            /// Records whether the selected data contains "Store": the apps tile, set to "Store"
            /// before its select, gives "selected:True", and the home tile's "Gallery" data gives
            /// "selected:False".
            /// </summary>
            public override void OnSelected(Element element) { lock (Got) Got.Add("selected:" + element.UIJson.Contains("Store")); }
        }

        /// <summary>
        /// Collects the non-empty text of every TextBox at or under view, depth first.
        /// </summary>
        private static void Texts(View view, List<string> into)
        {
            if (view is Tizen.TV.FLUX.Component.TextBox box && !string.IsNullOrEmpty(box.Text))
            {
                into.Add(box.Text);
            }
            for (uint i = 0; i < view.ChildCount; i++)
            {
                Texts(view.GetChildAt(i), into);
            }
        }

        /// <summary>
        /// True if any TextBox with exactly this text is visible. A hidden match makes only its own
        /// branch false, so the search goes on to later children, and a match's own children are
        /// not searched.
        /// </summary>
        private static bool Shown(View view, string text)
        {
            if (view is Tizen.TV.FLUX.Component.TextBox box && box.Text == text)
            {
                return box.Visibility;
            }
            for (uint i = 0; i < view.ChildCount; i++)
            {
                if (Shown(view.GetChildAt(i), text))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first FluxView with the name in depth-first order, view included, or null.
        /// </summary>
        private static FluxView Named(View view, string name)
        {
            if (view is FluxView found && found.Name == name)
            {
                return found;
            }
            for (uint i = 0; i < view.ChildCount; i++)
            {
                FluxView inner = Named(view.GetChildAt(i), name);
                if (inner != null)
                {
                    return inner;
                }
            }
            return null;
        }

        /// <summary>
        /// Pumps 20 frames at a time until done holds or 10 s have passed, then asks done once more
        /// so a late success still counts.
        /// </summary>
        private static bool Until(System.Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            while (!done() && clock.ElapsedMilliseconds < 10000)
            {
                TestInput.Frames(20);
            }
            return done();
        }

        [Fact]
        public void InstalledPluginIsLoadedFromItsPackageAndItsTileRuns()
        {
            // FSEventManager.Initialize runs with a plain default context set on this thread; the
            // previous context is restored right after it.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            FSEventManager.Initialize();
            SynchronizationContext.SetSynchronizationContext(previous);
            Tizen.TV.FLUX.Component.ComponentEntry.Initialize();

            // The framework lists the packages with the view-plugin metadata and loads their ViewPlugin*.dll.
            ViewPlugin.Initialize("org.tizen.p126", null, true);
            var manager = Singleton<ViewPluginManager>.GetInstance();
            // A type may not verify as soon as Initialize returns, so it is polled while frames
            // run.
            Assert.True(Until(() => manager.Verification("AppsRoundPreview")));

            var tile = new AppTile("{\"type\":\"AppsRoundPreview\",\"title\":\"Apps\",\"subtitle\":\"3 new\"}");
            var parent = new FluxView();
            Window.Instance.GetDefaultLayer().Add(parent);
            ViewPluginBase plugin = manager.Create(null, tile, parent);

            Assert.NotNull(plugin);
            // The type's assembly path shows it came from the apps package's shared/res folder.
            Assert.Contains("packages/com.quavilor.tv.viewplugin.apps/shared/res/ViewPlugin.Apps.dll", plugin.GetType().Assembly.Location);
            var texts = new List<string>();
            Texts(parent, texts);
            Assert.Contains("Apps", texts);

            // Focus and select reach the tile's data source; an update from it shows its new title.
            manager.SetFocus(plugin, "default");
            Assert.True(plugin.Focused);
            // Focused is set at once, but OnFocused reaches the tile later, so its one entry is
            // waited for.
            Assert.True(Until(() => { lock (tile.Got) return tile.Got.Count == 1; }));
            tile.Set("{\"type\":\"AppsRoundPreview\",\"title\":\"Store\",\"subtitle\":\"\"}");
            // Update rereads the tile after Set, so "Store" replaces "Apps" in the texts checked
            // below.
            Assert.True(manager.Update(null, plugin, tile));
            manager.OnSelected(plugin);
            Assert.True(Until(() => { lock (tile.Got) return tile.Got.Count == 2; }));
            Assert.Equal(new[] { "focused", "selected:True" }, tile.Got);
            texts.Clear();
            Texts(parent, texts);
            Assert.Contains("Store", texts);
            Assert.DoesNotContain("Apps", texts);

            // The home package's plug-in (a Factory of the same name in its own assembly) is loaded too:
            // its image-title tile shows the title only while highlighted, and a select reaches its source.
            Assert.True(Until(() => manager.Verification("ImageTitlePreview")));
            var home = new AppTile("{\"type\":\"ImageTitlePreview\",\"title\":\"Gallery\",\"extension\":{\"title_display_mode\":\"HighlightedOnly\"}}");
            var homeParent = new FluxView();
            Window.Instance.GetDefaultLayer().Add(homeParent);
            ViewPluginBase homePlugin = manager.Create(null, home, homeParent);
            Assert.Contains("packages/com.quavilor.tv.viewplugin.home/shared/res/ViewPlugin.Home.dll", homePlugin.GetType().Assembly.Location);
            // HighlightedOnly keeps the title hidden until focus, shows it under "default" focus
            // and hides it again under "none".
            Assert.False(Shown(homeParent, "Gallery"));
            manager.SetFocus(homePlugin, "default");
            Assert.True(Shown(homeParent, "Gallery"));
            manager.OnSelected(homePlugin);
            Assert.True(Until(() => { lock (home.Got) return home.Got.Contains("selected:False"); }));
            manager.SetFocus(homePlugin, "none");
            Assert.False(Shown(homeParent, "Gallery"));

            // Its video tile takes data without a video extension too.
            var video = new AppTile("{\"type\":\"HomeVideoPreview\",\"title\":\"Live\"}");
            var videoParent = new FluxView();
            Window.Instance.GetDefaultLayer().Add(videoParent);
            ViewPluginBase videoPlugin = manager.Create(null, video, videoParent);
            // The new data has no extension either; Update must still accept it.
            video.Set("{\"type\":\"HomeVideoPreview\",\"title\":\"News\"}");
            Assert.True(manager.Update(null, videoPlugin, video));

            // Its video top banner, laid out in portrait, is filled by its video and info columns.
            Assert.True(Until(() => manager.Verification("TopBannerVideoView")));
            var bannerParent = new FluxView();
            Window.Instance.GetDefaultLayer().Add(bannerParent);
            Assert.NotNull(manager.Create(null, new AppTile("{\"type\":\"TopBannerVideoView\",\"title\":\"Setup\"}"), bannerParent, 0, true));
            // The layout is found by name: its width must equal the parent's and the sum of its
            // two columns' widths.
            FluxView banner = Named(bannerParent, "TopBannerLayout");
            Assert.Equal(banner.UnitSizeWidth, Named(banner, "leftLayout").UnitSizeWidth + Named(banner, "rightLayout").UnitSizeWidth);
            Assert.Equal(bannerParent.UnitSizeWidth, banner.UnitSizeWidth);
        }

        [Fact]
        public void SyncStartSavesTheLoadedPluginsInItsCache()
        {
            // A manager of its own with no cache saved yet: its start saves the versions of the plug-ins it loaded.
            DB.Initialize("org.tizen.p126");
            System.IO.Directory.CreateDirectory(DB.PATH_DATA);
            // Both numbered cache files are removed first so Init finds no earlier save; the test
            // then reads vp.cache.
            System.IO.File.Delete(DB.PATH_DATA + "vp.cache.1");
            System.IO.File.Delete(DB.PATH_DATA + "vp.cache.2");
            // A new instance built through the non-public constructor, not the one Singleton hands
            // out.
            var manager = (ViewPluginManager)System.Activator.CreateInstance(typeof(ViewPluginManager), true);
            manager.Init(null, true);
            using (var reader = new FSStreamReader(DB.PATH_DATA + "vp.cache"))
            {
                Assert.Contains("\"AppsRoundPreview\"", reader.ReadToEnd());
            }
        }
    }
}
