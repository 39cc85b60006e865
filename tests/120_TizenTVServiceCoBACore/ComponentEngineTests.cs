/*
 * Checks the core registries. ComponentManager picks the agent with the highest registered
 * version, and an agent registered for one "class@instance" key goes before the class agent.
 * ServiceManager sends each command to the handler that registered it until it is unregistered.
 * Other tests cover the installer's per-package answer, LauncherLayerCache.Move past the end, and
 * a failed legacy download reported through OnResult. Registrations go to process-wide singletons,
 * so each test uses its own "p120." ids.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Xunit;

namespace Tests.P120
{
    public class ComponentEngineTests
    {
        private sealed class TestComponent : Component
        {
            /// <summary>
            /// Made records which fork built the component, so a test can tell which agent the
            /// manager chose.
            /// </summary>
            public readonly string Made;

            public TestComponent(Component parent, string classId, string instanceId, string made)
                : base(parent, classId, instanceId)
            {
                Made = made;
            }
        }

        private sealed class Handler : IHandleService
        {
            public readonly List<string> Got = new List<string>();

            public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
            {
                Got.Add(command + ":" + values["v"]);
            }
        }

        private sealed class LegacyResult : FileDownloader.Result
        {
            /// <summary>
            /// TrySetResult keeps only the first outcome, so a second OnResult call cannot throw.
            /// </summary>
            public readonly TaskCompletionSource<Ret> Got = new TaskCompletionSource<Ret>();

            public override void OnResult(Ret result, DownloadManager.Url url)
            {
                Got.TrySetResult(result);
            }
        }

        /// <summary>
        /// Builds a fork that ignores nothing but the parent and instance id it is given, and tags
        /// every component it makes with made.
        /// </summary>
        private static DelegateFork Fork(string classId, string made)
        {
            return (parent, instanceId) => new TestComponent(parent, classId, instanceId, made);
        }

        [Fact]
        public void ComponentRegisteredTwiceIsMadeAtTheHigherVersion()
        {
            var manager = Singleton<ComponentManager>.GetInstance();
            manager.AddComponent("p120.versioned", Fork("p120.versioned", "v2"), 2);
            manager.AddComponent("p120.versioned", Fork("p120.versioned", "v3"), 3);
            // Versions arrive as 2, then 3, then 1. Making the component must still use version 3,
            // so the order of registration does not matter.
            manager.AddComponent("p120.versioned", Fork("p120.versioned", "v1"), 1);

            var made = (TestComponent)manager._Instance("p120.versioned", null, null);

            Assert.Equal("v3", made.Made);
        }

        [Fact]
        public void ClassAtInstancePicksTheInstanceAgentFirstThenTheClassOne()
        {
            var manager = Singleton<ComponentManager>.GetInstance();
            manager.AddComponent("p120.cls", Fork("p120.cls", "class"));
            // The key "p120.cls@special" registers an agent for that one instance of the class.
            manager.AddComponent("p120.cls@special", Fork("p120.cls", "instance"));

            // The instance "special" has its own agent, so it gets "instance". The instance
            // "other" has none and falls back to the class agent, which gives "class".
            var special = (TestComponent)manager._Instance("p120.cls", "special", null);
            var other = (TestComponent)manager._Instance("p120.cls", "other", null);

            Assert.Equal("instance", special.Made);
            Assert.Equal("special", special.InstanceID);
            Assert.Equal("class", other.Made);
            // A class with no agent gives null, even when an instance id is asked for.
            Assert.Null(manager._Instance("p120.none", "special", null));
        }

        [Fact]
        public void ServiceCommandReachesTheComponentThatRegisteredIt()
        {
            var services = Singleton<ServiceManager>.GetInstance();
            var first = new Handler();
            var second = new Handler();
            services.RegisterCommand("p120.cmd.a", "", first);
            // RegisterCommand returns a handle, and that handle is what UnregisterCommand takes.
            object b = services.RegisterCommand("p120.cmd.b", "", second);

            Assert.True(services.InvokeService("p120.cmd.a", new Dictionary<string, string> { ["v"] = "1" }));
            Assert.True(services.InvokeService("p120.cmd.b", new Dictionary<string, string> { ["v"] = "2" }));
            services.UnregisterCommand(b);
            // After unregistering, the result of this call is not checked. The second handler's
            // list must still hold only the "2" call.
            services.InvokeService("p120.cmd.b", new Dictionary<string, string> { ["v"] = "3" });

            Assert.Equal(new[] { "p120.cmd.a:1" }, first.Got);
            Assert.Equal(new[] { "p120.cmd.b:2" }, second.Got);
        }

        [Fact]
        public void InstallerAnswersEachPackageIdForItself()
        {
            // The static existsCache is set to false before both lookups, and each package id must
            // then get its own answer.
            ComponentInstaller.existsCache = false;
            Assert.True(ComponentInstaller.ExistComponentByPackageId(ApplicationRegistry.CurrentApplicationId));
            Assert.False(ComponentInstaller.ExistComponentByPackageId("p120.absent"));
        }

        [Fact]
        public void LauncherMoveToAPlacePastTheEndKeepsTheList()
        {
            var cache = new LauncherLayerCache(".p120LauncherCache");
            // The cache is named by ".p120LauncherCache", and Clear empties whatever an earlier
            // run left under that name.
            cache.Clear();
            cache.Add("p120.a");
            cache.Add("p120.b");

            // With two items, index 2 is past the end. Move returns null and leaves the order a,
            // b.
            Assert.Null(cache.Move(0, 2));
            Assert.Equal(new[] { "p120.a", "p120.b" }, cache.Components());
        }

        [Fact]
        public void LegacyDownloadOutcomeReachesOnResult()
        {
            // A URL on loopback port 1 is used so that the download ends in DownloadFail.
            var url = new DownloadManager.Url("p120", "p120.key", "http://127.0.0.1:1/none.png");
            // A unique target file keeps runs from finding one another's downloads.
            url.fullfilename = Path.Combine(Path.GetTempPath(), "p120-" + Guid.NewGuid().ToString("N") + ".png");
            var handler = new LegacyResult();
            new FileDownloader().DownloadInBackground(url, handler);

            // The download runs in the background, so the test waits up to 30 seconds for OnResult
            // to complete the task.
            Assert.True(handler.Got.Task.Wait(30000));
            Assert.Equal(FileDownloader.Result.Ret.DownloadFail, handler.Got.Task.Result);
        }
    }
}
