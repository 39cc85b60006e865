using System;
using System.IO;
using System.Linq;
using System.Threading;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tests.P120;
using Xunit;

namespace Tests.P009
{
    // A presentation that keeps the message box a component shows, and runs the components the engine's posted
    // events add (on the thread pool here, as no main loop runs) as on its main thread.
    public class BoxPresentation : TreePresentation
    {
        public MessageBox Box;

        public override int MainThreadID() => Thread.CurrentThread.ManagedThreadId;

        public override void ShowMessageBox(MessageBox msgBox) => Box = msgBox;
    }

    // The search package (CompSearch.dll with its ResourceSearch.dll and TextResourceSearch.dll), loaded by the
    // engine from its shared/res as the registry lists it.
    [Collection("P120 engine")]
    public class SearchRecentTests
    {
        public SearchRecentTests(Engine engine)
        {
        }

        private static string[] Recent(Component layer, int count)
        {
            for (int i = 0; i < 250 && layer.ChildAll().Count != count; i++)
            {
                Thread.Sleep(20);
            }
            return layer.ChildAll().Select(c => c.InstanceID).ToArray();
        }

        [Fact]
        public void TheSearchAppsSearchesListAndAreRemovedOneOrAll()
        {
            var presentation = new BoxPresentation();
            BPIFactory.SetInstance(presentation);
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("s/search.layer"); i++)
            {
                Thread.Sleep(20);
            }
            // The recent searches are kept in the engine's data folder: the test starts from none.
            Array.ForEach(Directory.GetFiles(DB.PATH_DATA, ".searchCache*"), File.Delete);
            Component layer = manager.Instance("s/search.layer");
            Assert.Equal("CompSearch", layer.GetType().Assembly.GetName().Name);
            layer.LoadDepth = 1;
            layer.Run(2);

            // The search app sends what was searched to the first screen's port, one search after the other.
            string[] recent = null;
            using (var searchApp = new MessagePort("searchall", false))
            {
                foreach (string title in new[] { "p009one", "p009two" })
                {
                    var message = new Bundle();
                    message.AddItem("type_new", "vod");
                    message.AddItem("title", title);
                    message.AddItem("keyword", title);
                    searchApp.Send(message, "com.quavilor.tv.coba", "firstscreenPort");
                    recent = Recent(layer, layer.ChildAll().Count + 1);
                }
            }
            Assert.Equal(new[] { "vodp009two", "vodp009one" }, recent);

            // Remove on the first tile, confirmed in its message box.
            Component first = layer.ChildAll()[0];
            first.CurrentElement.Menu.Single(m => m.GetType().Name == "RemoveMenuItem").OnSelected();
            Assert.Equal(2, presentation.Box.ListButtons().Count);
            presentation.Box.ListButtons()[0].Handler()();
            Assert.Equal(new[] { "vodp009one" }, Recent(layer, 1));

            // Clear all, confirmed.
            layer.ChildAll()[0].CurrentElement.Menu.Single(m => m.GetType().Name == "ClearAllMenuItem").OnSelected();
            presentation.Box.ListButtons()[0].Handler()();
            Assert.Empty(Recent(layer, 0));
        }
    }
}
