using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Reflection;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA2.BPI;
using Xunit;
using ITimer = Tizen.TV.Service.CoBA.BPI.Library.ITimer;

namespace Tests.P120
{
    // A component that a plug-in package brings (its Factory is below, in the namespace ComponentLoader asks for).
    public class PluginComponent : Component
    {
        public PluginComponent(Component parent, string classId, string instanceId) : base(parent, classId, instanceId) { }
    }

    // The engine starts once per process (its managers are singletons), with TV_APPLICATIONS pointing the
    // registry at a list that adds a CoBA app, a component package and a package without the component
    // metadata: this runs alone.
    public sealed class Engine : IDisposable
    {
        public const string MetadataKey = "http://developer.quavilor.com/tizen/metadata/support-fs-external-component";
        public readonly string ComponentPackage = "p120.comp" + Guid.NewGuid().ToString("N");
        public readonly string OtherPackage = "p120.other" + Guid.NewGuid().ToString("N");
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "p120-" + Guid.NewGuid().ToString("N"));

        public Engine()
        {
            var apps = JsonNode.Parse(File.ReadAllText(ApplicationRegistry.FilePath)).AsArray();
            foreach (var (package, dll, metadata) in new[] { (ComponentPackage, "CompP120Ext.dll", true), (OtherPackage, "CompP120Other.dll", false) })
            {
                Directory.CreateDirectory(Path.Combine(Dir, package, "shared", "res"));
                File.Copy(typeof(PluginComponent).Assembly.Location, Path.Combine(Dir, package, "shared", "res", dll));
                apps.Add(JsonNode.Parse($"{{ \"id\": \"{package}\", \"package\": \"{package}\", \"root\": \"{Path.Combine(Dir, package)}\", " +
                    $"\"metadata\": {{ \"{MetadataKey}\": \"{(metadata ? "true" : "false")}\" }} }}"));
            }
            apps.Add(JsonNode.Parse($"{{ \"id\": \"p120.coba\", \"package\": \"p120.coba\", \"root\": \"{Path.Combine(Dir, "p120.coba")}\" }}"));
            File.WriteAllText(Path.Combine(Dir, "applications.json"), apps.ToJsonString());
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(Dir, "applications.json"));

            // The steps of CoBA.Initialize up to ComponentManager.Sync (Initialize itself runs once per process and
            // throws where another test has made the worker threads already).
            StartThreads();
            // The engine's list of each package's Comp*.dll paths stays in the data folder from run to run: a run from
            // another output folder would load the packages from the paths an earlier run left there.
            Array.ForEach(Directory.GetFiles(DB.PATH_DATA, "componentfile.cache*"), File.Delete);
            FSLazyThread.Initialize();
            // The platform's setting for the folder of the TV API assemblies (the core's texts among them).
            FSConfigAdapter.GetInstance().SetConfigStr(FSConfigAdapter.StrKey.TizenApiPath, AppContext.BaseDirectory.TrimEnd('/'));
            ComponentManager.GetInstance().PreStart();
            ComponentManager.GetInstance().Start();
            ComponentManager.GetInstance().Sync();
        }

        // The engine's event queue, the package it runs as and its worker threads, as the engine's and its
        // managers' tests start them. The events the engine posts run one at a time, in order, on a thread of their
        // own, as on the TV's main loop (on the thread pool two could run at once and change one component's children
        // together). The first DB.Initialize in a process wins (the source cache is kept in its data folder); the
        // worker threads are made once per process, perhaps by another test already.
        internal static void StartThreads()
        {
            new P119.CoBACommonThreadTests.LoopContext(FSEventManager.Initialize);
            // Events queued by programs run before in this process, whose main loops have ended, leave with them (a
            // queue left holding them is never drained again).
            Queue<Action> Queue(string name) => (Queue<Action>)typeof(FSEventManager).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            lock (Queue("delayedQueue"))
            {
                Queue("delayedQueue").Clear();
                Queue("delayedQueueMid").Clear();
            }
            DB.Initialize("p120.coba");
            try
            {
                FSParallelThread.Initialize(4);
            }
            catch (Exception e) when (e.Message.Contains("created already"))
            {
            }
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
            Directory.Delete(Dir, true);
        }
    }

    [CollectionDefinition("P120 engine", DisableParallelization = true)]
    public class EngineCollection : ICollectionFixture<Engine> { }

    // A presentation that keeps the nodes the engine adds, on the thread that made it.
    public class TreePresentation : BPIBase2
    {
        private readonly int thread = Thread.CurrentThread.ManagedThreadId;
        public readonly List<(object parent, string id)> Added = new List<(object, string)>();

        private class Timer : CSTimer
        {
            public override void Start(string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) { }
            public override void Stop(bool sync = true) { }
            public override void SetHandler(ITimer timer) { }
            public override void Delete() { }
        }

        private class Library : LibraryBase
        {
            public override CSTimer GetTimer(uint ms) => new Timer();
        }

        public override object AddItem(object parent, Entity entity)
        {
            Added.Add((parent, entity.ID));
            return "node:" + entity.ID;
        }

        public override int MainThreadID() => thread;
        public override LibraryBase GetLibrary() => new Library();
        public override void RegisterEvent(OnBPIListener listener) { }
        public override void UnregisterEvent(OnBPIListener listener) { }
        public override void AddItem(Entity parent, Entity entity, object childList, bool force = false) { }
        public override void UpdateItem(Entity entity, Entity replace = null) { }
        public override void UpdateChild(Entity entity, object childList) { }
        public override bool SetFocus(object curr) => false;
        public override void Create() { }
        public override void Destroy() { }
        public override void Start() { }
        public override void Stop() { }
        public override void Pause() { }
        public override void SetWindowVisible(bool visible, bool keepVisible) { }
        public override void RegisterApp(BPIMain app) { }
        public override void RunApplication(string[] args) { }
        public override void Show(VisibleType type) { }
        public override void Hide(VisibleType type) { }
    }

    [Collection("P120 engine")]
    public class EngineLoadTests
    {
        private readonly Engine engine;

        public EngineLoadTests(Engine engine)
        {
            this.engine = engine;
        }

        [Fact]
        public void FirstScreenBuildsItsLayersFromItsCache()
        {
            var presentation = new TreePresentation();
            BPIFactory.SetInstance(presentation);

            // As AppListManagerST.LoadApp runs the root, one level deep.
            Component root = ComponentManager.GetInstance().Instance("s/firstscreen");
            root.LoadDepth = 1;
            root.Run(2);

            Assert.Equal(new[] { "s/system.layer", "s/app.layer", "s/service" }, root.ChildAll().Select(c => c.ID));
            Assert.IsType<ComponentSystemLayer>(root.Child("s/system.layer"));
            Assert.IsType<ComponentAppLayer>(root.Child("s/app.layer"));
            Assert.IsType<CompDummy>(root.Child("s/service"));
            Assert.Equal(((object)null, "s/firstscreen"), presentation.Added[0]);
            Assert.Equal(("node:s/firstscreen", "s/system.layer"), (presentation.Added[1].parent, presentation.Added[1].id));
        }

        [Fact]
        public void ComponentsOfAPackageMarkedExternalLoadFromItsSharedRes()
        {
            ComponentManager manager = ComponentManager.GetInstance();
            for (int i = 0; i < 500 && !manager.AvailableClassID("p120.CompP120Ext"); i++)
            {
                Thread.Sleep(20);
            }

            Component made = manager.Instance("p120.CompP120Ext@one");

            Assert.Equal(typeof(PluginComponent).FullName, made.GetType().FullName);
            Assert.Equal(Path.Combine(engine.Dir, engine.ComponentPackage, "shared", "res", "CompP120Ext.dll"), made.GetType().Assembly.Location);
            Assert.Equal("one", made.InstanceID);
            Assert.Equal(engine.ComponentPackage, manager.Module("p120.CompP120Ext").packageId);
            Assert.False(manager.AvailableClassID("p120.CompP120Other"));
        }

        private sealed class Row : Component
        {
            public string[] Items;

            private sealed class Cache : ComponentCache
            {
                private readonly Row row;
                public Cache(Row row) : base(row) { this.row = row; }
                public override bool GetItems(out string[] items) { items = row.Items; return true; }
            }

            public Row() : base(null, "p120.row", null)
            {
                m_control = new ComponentControl(this, new Cache(this));
            }
        }

        [Fact]
        public void ReloadPutsTheChildrenInTheListsNewOrder()
        {
            BPIFactory.SetInstance(new TreePresentation());
            var row = new Row { LoadDepth = 1, Items = new[] { "p120.o@d", "p120.o@b", "p120.o@c", "p120.o@a" } };
            row.m_control.Load(1);

            row.Items = new[] { "p120.o@a", "p120.o@b", "p120.o@c", "p120.o@d" };
            row.m_control.Load(1);

            Assert.Equal(row.Items, row.ChildAll().Select(c => c.ID));
        }
    }
}

namespace Tizen.Tv.App.CoBA.Components
{
    // The entry type ComponentLoader looks for in a Comp*.dll: it registers one class, named after the file.
    public sealed class Factory : IComponentFactory
    {
        public bool GetComponents(ref ComponentVersionManager cvm)
        {
            string classId = "p120." + Path.GetFileNameWithoutExtension(typeof(Factory).Assembly.Location);
            cvm.Add(classId, new ComponentAgent((parent, instanceId) => new global::Tests.P120.PluginComponent(parent, classId, instanceId), 2));
            return true;
        }
    }
}
