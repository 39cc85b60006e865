// README's example caller of 121_TizenTVServiceContentSharing: a service app that asks README's example provider
// (example.folder) for the files of the folder given as folder=<path>, prints a row per file and ends. The resolver
// picks its mode as on the TV: service mode (through the content sharing service) where the DDR size is 2.5 GB or
// more, else standalone (the provider packages loaded in this process).
using System;
using System.Collections.Generic;
using System.IO;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing;
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Example
{
    public class ContentSharingClient : ServiceApplication, IContentResolverListener
    {
        private ContentResolver resolver;
        private string folder;

        protected override void OnCreate()
        {
            base.OnCreate();
            // The CoBA engine's event queue and workers, which carry the resolver's work and callbacks.
            DB.Initialize(ApplicationInfo.PackageId);
            FSEventManager.Initialize();
            FSParallelThread.Initialize(4);
        }

        protected override void OnAppControlReceived(AppControlReceivedEventArgs e)
        {
            base.OnAppControlReceived(e);
            e.ReceivedAppControl.ExtraData.TryGet("folder", out folder);
            resolver = new ContentResolver(this);
        }

        public void OnContentProviderChanged(ContentProviderEventArgs e)
        {
            Console.WriteLine("content sharing: " + e.EventType);
            if (e.EventType == ContentProviderEventType.Connected)
            {
                resolver.SetUserConfigurationInfo(new UserConfigurationInfo { ContentProviderID = "example.folder" });
                resolver.Query(new SqlQuery { Uri = new Uri("file://" + Path.GetFullPath(folder ?? ".")), ContentInfoKeyList = new List<string> { "Filename", "Length" } });
            }
            else if (e.EventType == ContentProviderEventType.NotConnected)
            {
                Exit();
            }
        }

        public void OnRequestDone(RequestDoneEventArgs e)
        {
            Console.WriteLine("query: " + (e.Result ? "done" : "failed"));
            // A failed request (an error, an exception in the provider) carries no rows.
            foreach (List<string> row in e.ContentInfoList?.Values ?? (IEnumerable<List<string>>)new List<string>[0])
            {
                Console.WriteLine(string.Join("\t", row));
            }
            Exit();
        }

        public void OnContentSharingFrameworkChanged() { }

        protected override void OnTerminate()
        {
            resolver?.Dispose();
            base.OnTerminate();
        }

        private static void Main(string[] args)
        {
            new ContentSharingClient().Run(args);
            // The platform ends the app's process with its main loop (121's command monitors are threads that never end).
            Environment.Exit(0);
        }
    }
}
