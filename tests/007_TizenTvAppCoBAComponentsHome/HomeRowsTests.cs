using System;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Tizen.TV.DownloadableApplications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA2.Core;
using Tests.P120;
using Xunit;

namespace Tests.P007
{
    // The home package (CompHome.dll with its ResourceHome.dll and 045's TextResourceHome.dll), loaded by the
    // engine from its shared/res as the registry lists it.
    [Collection("P120 engine")]
    public class HomeRowsTests
    {
        private class Started : ILauncherChanged
        {
            public readonly ManualResetEventSlim Init = new ManualResetEventSlim();

            public void OnLauncherListUpdated(LauncherListChangedEventArgs args)
            {
                if (args.type == ChangeType.Init)
                {
                    Init.Set();
                }
            }
        }

        public HomeRowsTests(Engine engine)
        {
        }

        // The home program's launcher list (as 069 registers its media launcher manager), ready once the manager's
        // own start-up (which drops the web apps of a list not reset yet) has told its listeners.
        internal static void RegisterMedia()
        {
            var media = new MediaLauncherManager("d/launcher.layer", "d/media.category", MediaLauncherManager.MEDIA_CACHE);
            var started = new Started();
            media.RegisterListener(started);
            Singleton<LauncherListManager>.GetInstance().RegisterManager("Media", new LauncherObject(media, "d/media.category"));
            Assert.True(started.Init.Wait(10000));
            GC.KeepAlive(started);
        }

        [Fact]
        public void TheMediaTabListsItsRowsAndTheLauncherRowTheHomeLauncherListWhoseTileAsksForTheSmartHubSetupFirst()
        {
            BPIFactory.SetInstance(new TreePresentation());
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("d/media.category"); i++)
            {
                Thread.Sleep(20);
            }
            RegisterMedia();
            // The store has installed the first app.
            new AppManager().Install(new InstallControl("p007.one"), (id, type, progress, error, userData) => { });
            Singleton<LauncherListManager>.GetInstance().SetLauncherList("Media", new[] { "d/webapp@p007.one", "d/webapp@p007.two" });

            // The edit button's hint has not been shown on this TV yet (its count is kept in the app's data folder).
            Array.ForEach(Directory.GetFiles(DB.PATH_DATA, ".editCountCache*"), File.Delete);

            Component tab = manager.Instance("d/media.category");
            Assert.Equal("CompHome", tab.GetType().Assembly.GetName().Name);
            tab.LoadDepth = 3;
            tab.Run(2);

            Assert.Equal(new[] { "d/topbanner", "d/launcher", "s/livetv.row@OnNow" }, tab.ChildAll().Select(c => c.ID).Take(3));
            JObject title = JObject.Parse(tab.CurrentElement.UIJson);
            Assert.Equal("SID_MEDIA", (string)title["title"]);
            Component layer = tab.Child("d/launcher").Child("d/launcher.layer");
            for (int i = 0; i < 250 && layer.ChildAll().Count != 2; i++)
            {
                Thread.Sleep(20);
            }
            Assert.Equal(new[] { "d/webapp@p007.one", "d/webapp@p007.two" }, layer.ChildAll().Select(c => c.ID));

            // The edit button (the app list's root is the tab) opens the last tile's menu with its hint; the hints left
            // are kept for the next start.
            AppListManager.GetInstance().SetRootComponent(tab);
            string left = null;
            try
            {
                Component edit = tab.Child("d/launcher").Child("d/launcher.edit.layer").Child("d/edit");
                edit.OnSelected(edit.CurrentElement);
                for (int i = 0; i < 250 && left != "4"; i++)
                {
                    Thread.Sleep(20);
                    try
                    {
                        using (var reader = new FSStreamReader(DB.PATH_DATA + ".editCountCache"))
                        {
                            left = reader.ReadLine();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            finally
            {
                // The root the app list starts with.
                AppListManager.GetInstance().SetRootComponent(manager.Instance("s/firstscreen"));
            }
            Assert.Equal("4", left);

            // Its tile's launch first asks for the Smart Hub setup (its terms are not agreed on this TV): the setup
            // wizard is launched (the platform stand-in has no such app here and refuses it) and the app waits.
            TextWriter console = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(TextWriter.Synchronized(log));
            try
            {
                Component tile = layer.Child("d/webapp@p007.one");
                tile.OnSelected(tile.CurrentElement);
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.Contains("Application not found: org.tizen.wizard", log.ToString());
        }
    }
}
