/*
 * Tests the CoBA BPI factory, message boxes and entity listeners using small helper types. Tile
 * and TileElement make a minimal element, and Veto answers every pre-condition with its Refuse
 * flag and records each post-condition. One test copies the test assembly into a package's
 * shared/res folder and has the factory load its Presentation from there. The other tests install
 * a Presentation instance directly.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tests.P043;
using Xunit;

namespace Tests.P041
{
    internal class Tile : Entity
    {
        public Tile() { ClassID = "tile"; }
    }

    /// <summary>
    /// Update does nothing; the element exists only so that its Menu setter can be exercised.
    /// </summary>
    internal class TileElement : Element
    {
        public TileElement() : base(new Tile()) { }

        public override void Update() { }
    }

    /// <summary>
    /// Returning true from the pre-condition refuses the change, as the menu test shows;
    /// post-condition event types are recorded in order.
    /// </summary>
    internal class Veto : IEntityListenter
    {
        public bool Refuse;
        public List<EntityEventType> Posted = new List<EntityEventType>();

        public bool OnEntityPreCondition(EntityEventType eventType, object obj) => Refuse;
        public void OnEntityPostCondition(EntityEventType eventType, object obj) => Posted.Add(eventType);
    }

    // BPIFactory's instance is process-wide; the privilege check runs on each allocation.
    [Collection("Cynara grants")]
    public class BPIFactoryTests
    {
        private const string PackageId = "com.quavilor.tv.coba.edenview";

        [Fact]
        public void PresentationAndItsExtensionAreAllocatedFromTheBuiltDll()
        {
            // The factory looks for the library in the package's shared/res folder, so the test
            // assembly is copied there under the name later passed to AllocInstance.
            string dll = Path.Combine(PackageManager.GetPackage(PackageId).RootPath, "shared", "res", "P041Presentation.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(dll));
            File.Copy(typeof(Presentation).Assembly.Location, dll, true);

            BPIFactory.SetPackageName(PackageId);
            BPIBase bpi = BPIFactory.AllocInstance("P041Presentation.dll", PackageId);

            Assert.Equal(typeof(Presentation).FullName, bpi.GetType().FullName);
            // The type must come from the copy, not from the test's own load of the same assembly.
            Assert.Equal(dll, bpi.GetType().Assembly.Location);
            // The allocated instance becomes the factory's current one, and the extension is
            // created alongside it.
            Assert.Same(bpi, BPIFactory.GetInstance());
            Assert.Equal(typeof(PresentationExtension).FullName, BPIFactory.GetExtInstance().GetType().FullName);

            // A second allocation after the one SetPackageName does not wait forever.
            Task<BPIBase> again = Task.Run(() => BPIFactory.AllocInstance("P041Presentation.dll", PackageId));
            // The second allocation runs on another task with a 10 second limit, so a hang shows
            // as a failed assertion instead of a stuck test run.
            Assert.True(again.Wait(10000));
            Assert.Equal(typeof(Presentation).FullName, again.Result.GetType().FullName);
        }

        /// <summary>
        /// No icon or image gives Basic, and an image alone gives CustomImage. An image with extra
        /// contents gives CustomNudge, and an icon, an image and extras give CustomRoutine.
        /// </summary>
        [Theory]
        [InlineData(null, null, false, MessageBox.MsgType.Basic)]
        [InlineData(null, "img.png", false, MessageBox.MsgType.CustomImage)]
        [InlineData(null, "img.png", true, MessageBox.MsgType.CustomNudge)]
        [InlineData("icon.png", "img.png", true, MessageBox.MsgType.CustomRoutine)]
        public void MessageBoxReachesThePresentationWithTheTypeItsContentGives(string icon, string image, bool extras, MessageBox.MsgType expected)
        {
            var presentation = new Presentation();
            // Show delivers the box to the factory's current instance, so the presentation must be
            // installed first.
            BPIFactory.SetInstance(presentation);
            var box = new MessageBox("title", "text", new List<MessageBox.Button> { new MessageBox.Button("OK") });
            box.SetIconImage(icon);
            box.SetImage(image);
            if (extras)
            {
                box.SetExtraContents(new List<string> { "more" });
            }

            box.Show();

            Assert.Same(box, presentation.LastMessageBox);
            Assert.Equal(expected, presentation.LastMessageBox.Type());
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ListenerCanRefuseAnElementsMenu(bool refuse)
        {
            var veto = new Veto { Refuse = refuse };
            EntityObserver.GetInstance().SubscribeListener(veto);
            var element = new TileElement();
            var menu = new List<MenuItem>();

            // Setting Menu first asks every subscribed listener. A refusal leaves Menu null and
            // posts nothing; otherwise Menu is set and MenuSet is posted once.
            element.Menu = menu;
            // Unsubscribed at once because the observer is process-wide and would otherwise keep
            // the veto for other tests.
            EntityObserver.GetInstance().UnsubscribeListener(veto);

            Assert.Equal(refuse ? null : menu, element.Menu);
            Assert.Equal(refuse ? new EntityEventType[0] : new[] { EntityEventType.MenuSet }, veto.Posted);
        }
    }
}
