/*
 * Tests BPIFactory2, which hands out the current BPIFactory instance only when it is also a
 * BPIBase2. The tests cover allocating from a copied library, refusing a plain BPIBase, and
 * turning added items into create requests whose urgency follows a priority handler. Both
 * factories share one process-wide instance, so each test sets it before use.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA2.BPI;
using Xunit;

namespace Tests.P043
{
    internal class Tile : Entity
    {
        public Tile(string classId) { ClassID = classId; }
    }

    // Stands for a CoBA1 presentation: a BPIBase that is no BPIBase2.
    public class PlainPresentation : DispatchProxy
    {
        /// <summary>
        /// Every call on the proxy returns null; the test only needs the object's type.
        /// </summary>
        protected override object Invoke(MethodInfo targetMethod, object[] args) => null;
    }

    // BPIFactory's instance is process-wide; the privilege check runs on each allocation.
    [Collection("Cynara grants")]
    public class BPIFactory2Tests
    {
        private const string PackageId = "com.quavilor.tv.coba.edenview";

        [Fact]
        public void PresentationIsAllocatedFromTheBuiltDll()
        {
            string dll = Path.Combine(PackageManager.GetPackage(PackageId).RootPath, "shared", "res", "P043Presentation.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(dll));
            File.Copy(typeof(Presentation).Assembly.Location, dll, true);

            BPIFactory.SetPackageName(PackageId);
            BPIBase2 bpi = BPIFactory2.AllocInstance("P043Presentation.dll", PackageId);

            Assert.Equal(typeof(Presentation).FullName, bpi.GetType().FullName);
            Assert.Equal(dll, bpi.GetType().Assembly.Location);
            Assert.Same(bpi, BPIFactory2.GetInstance());
        }

        [Fact]
        public void APresentationThatIsNoBPIBase2IsNotGiven()
        {
            // DispatchProxy.Create gives an object implementing BPIBase that is not a BPIBase2.
            BPIFactory.SetInstance(DispatchProxy.Create<BPIBase, PlainPresentation>());

            Assert.Null(BPIFactory2.GetInstance());
            Assert.NotNull(BPIFactory.GetInstance());
        }

        [Fact]
        public void EntityViewIsRequestedWithThePriorityItIsGiven()
        {
            BPIFactory.SetInstance(new Presentation());
            var requests = new List<(RequestType, string, object, bool)>();
            BPIFactory2.GetInstance().SetRequestHandler((type, id, parent, sync) => requests.Add((type, id, parent, sync)));
            // Priority 0 for the tile whose class ID is focused, and 32767 for any other tile.
            BPIFactory2.GetInstance().SetPriorityHandler(entity => ((Entity)entity).ClassID == "focused" ? 0 : 32767);

            var root = new Tile("root");
            BPIFactory2.GetInstance().AddItem(root, new Tile("focused"), null);
            BPIFactory2.GetInstance().AddItem(root, new Tile("other"), null);

            // Priority 0 yields CreateUrgent and 32767 yields plain Create. Each request carries
            // the tile's class ID, the parent passed and false for sync, in the order the items
            // were added.
            Assert.Equal(new[] { (RequestType.CreateUrgent, "focused", (object)root, false), (RequestType.Create, "other", (object)root, false) }, requests);
        }
    }
}
