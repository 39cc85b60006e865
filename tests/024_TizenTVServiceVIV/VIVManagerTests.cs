/*
 * Tests the view‑plugin manager. It builds view trees from JSON layouts, where each position is
 * x,y,width,height as fractions of the parent view. It also checks widget teardown, version
 * resolution per class id, and loading plug‑in libraries from packages in a registry file. The
 * plug‑in test copies this very assembly into two fake packages, so the Factory type at the end of
 * the file is the entry the manager finds. A plug‑in then loads only from the package holding the
 * platform privilege.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Newtonsoft.Json.Linq;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.VIV;
using Xunit;

namespace Tests.P024
{
    // A widget class that a plug-in package brings.
    public class PluginWidget : ViewPlugin
    {
        /// <summary>
        /// Every instance has the class id P024Widget, which is the name the plug‑in test asks the
        /// manager for.
        /// </summary>
        public PluginWidget(ViewPlugin parent, string instanceId) : base(parent, "P024Widget", instanceId) { }

        /// <summary>
        /// Has the (parent, instanceId) shape used as a DelegateFork when Factory registers it.
        /// </summary>
        public static ViewPlugin Alloc(ViewPlugin parent, string instanceId) => new PluginWidget(parent, instanceId);
    }

    // TV_APPLICATIONS points the registry at the test's own list for the whole process: this runs alone.
    [CollectionDefinition("P024 registry", DisableParallelization = true)]
    public class RegistryCollection { }

    /// <summary>
    /// Runs in the non‑parallel collection because the test below changes a process‑wide
    /// environment variable.
    /// </summary>
    [Collection("P024 registry")]
    public class VIVManagerTests
    {
        [Fact]
        public void CreateBuildsTheTreeAtFractionsOfTheParent()
        {
            var parent = new View { Size2D = new Size2D(1920, 1080) };
            // Trace for the root: 0.5 × 1920 = 960 by 0.5 × 1080 = 540. The second child names a
            // class that does not exist.
            JObject layout = JObject.Parse(@"{ 'position': '0,0,0.5,0.5', 'vivObj': 'Simple', 'id': 'root', 'child': [
                { 'position': '0.25,0.5,0.5,0.5', 'vivObj': 'Simple', 'id': 'left' },
                { 'position': '0,0,1,1', 'vivObj': 'NoSuchClass', 'id': 'lost' } ] }");

            ViewPlugin root = VIVManager.GetInstance().Create(parent, layout);

            Assert.Equal("Simple", root.ClassID);
            Assert.Equal((960, 540), (root.MyView.Size2D.Width, root.MyView.Size2D.Height));
            // The child with the unknown class is skipped rather than failing the build, so only
            // "left" remains.
            ViewPlugin child = Assert.Single(root.Child);
            Assert.Equal("left", child.InstanceID);
            // The child is placed relative to the root's 960×540. x = 0.25 × 960 = 240, y = 0.5 ×
            // 540 = 270, width = 0.5 × 960 = 480, height = 0.5 × 540 = 270.
            Assert.Equal((240, 270, 480, 270), (child.MyView.Position2D.X, child.MyView.Position2D.Y, child.MyView.Size2D.Width, child.MyView.Size2D.Height));
        }

        [Fact]
        public void AnImageWidgetWhoseFileIsMissingIsStillDestroyed()
        {
            // Creates the widget by class id with no parent view.
            ViewPlugin widget = VIVManager.GetInstance().Instance(null, "VIVImage", "img");
            Assert.ThrowsAny<Exception>(() => widget.Create(new View(), JObject.Parse("{ 'title': 'T', 'image': '/nonexistent/p024.png' }")));

            // Destroy must succeed on a widget whose Create threw partway through.
            widget.Destroy();
        }

        [Fact]
        public void AClassKeepsItsHighestVersion()
        {
            var vvm = new VIVVersionManager();
            DelegateFork first = (p, id) => null;
            DelegateFork second = (p, id) => null;

            // The first registration of a class is accepted.
            Assert.True(vvm.Add("c", new VIVAgent(first, 2)));
            // An equal version is rejected and the first delegate stays.
            Assert.False(vvm.Add("c", new VIVAgent(second, 2)));
            Assert.Same(first, vvm.Data("c"));
            // Only a strictly higher version replaces the delegate.
            Assert.True(vvm.Add("c", new VIVAgent(second, 3)));
            Assert.Same(second, vvm.Data("c"));
        }

        [Fact]
        public void PluginsLoadOnlyFromPackagesSignedAsPlatform()
        {
            // A unique temporary folder keeps repeated runs from colliding with earlier copies.
            string dir = Path.Combine(Path.GetTempPath(), "p024-" + Guid.NewGuid().ToString("N"));
            // Starts from the existing registry and appends two packages, so the entries already
            // listed stay present.
            var apps = JsonNode.Parse(File.ReadAllText(ApplicationRegistry.FilePath)).AsArray();
            // The two packages are the same except for their privilege: one has the platform
            // privilege, the other an ordinary one.
            foreach (var (id, privilege) in new[] { ("p024.signed", "http://tizen.org/privilege/internal/default/platform"), ("p024.plain", "http://tizen.org/privilege/internet") })
            {
                Directory.CreateDirectory(Path.Combine(dir, id, "shared", "res"));
                // Each package carries this test assembly as its plug‑in library under shared/res.
                File.Copy(typeof(PluginWidget).Assembly.Location, Path.Combine(dir, id, "shared", "res", "VIVP024.dll"));
                // The metadata entry marks the package as supporting view plug‑ins, so both
                // packages reach the privilege check.
                apps.Add(JsonNode.Parse($"{{ \"id\": \"{id}\", \"package\": \"{id}\", \"root\": \"{Path.Combine(dir, id)}\", \"privileges\": [ \"{privilege}\" ], " +
                    "\"metadata\": { \"http://developer.quavilor.com/tizen/metadata/support-viv-plugin\": \"true\" } }"));
            }
            File.WriteAllText(Path.Combine(dir, "applications.json"), apps.ToJsonString());
            // From here on the registry reads the new file. It is cleared in finally so later
            // tests see the default registry.
            Environment.SetEnvironmentVariable("TV_APPLICATIONS", Path.Combine(dir, "applications.json"));
            try
            {
                VIVManager.GetInstance().LoadExtVIVDlls("p024.plain");
                // The package without the platform privilege is skipped, so no P024Widget class
                // gets registered.
                Assert.Null(VIVManager.GetInstance().Instance(null, "P024Widget", "w"));

                VIVManager.GetInstance().LoadExtVIVDlls("p024.signed");
                // Loading from the platform‑privileged package runs Factory.GetVIV, after which
                // the class can be instanced.
                Assert.Equal("P024Widget", VIVManager.GetInstance().Instance(null, "P024Widget", "w").ClassID);
            }
            finally
            {
                Environment.SetEnvironmentVariable("TV_APPLICATIONS", null);
            }
        }
    }
}

namespace Tizen.TV.Service.VIV
{
    // The entry type VIVManager looks for in a plug-in library.
    public class Factory
    {
        /// <summary>
        /// Registers PluginWidget.Alloc under P024Widget at version 1 in the manager's version
        /// table and reports success.
        /// </summary>
        public bool GetVIV(ref VIVVersionManager vvm)
        {
            vvm.Add("P024Widget", new VIVAgent(global::Tests.P024.PluginWidget.Alloc, 1));
            return true;
        }
    }
}
