using System.Diagnostics;
using System.Threading;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.FLUX;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ViewPlugin;
using Xunit;

namespace Tests.P139
{
    public class TopBannerTests
    {
        private sealed class BannerElement : Element
        {
            public BannerElement(Entity parent, string json) : base(parent, json) { }
            public override void Update() { }
        }

        // A banner tile of a data source, as the engine hands it on: its element's UI JSON names the plug-in type.
        private sealed class BannerTile : Entity
        {
            public BannerTile(string json)
            {
                ClassID = "banner";
                InstanceID = "1";
                CurrentElement = new BannerElement(this, json);
                Elements = new[] { CurrentElement };
            }
        }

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

        [Fact]
        public void PortraitVideoBannerColumnsFillItsWidth()
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            FSEventManager.Initialize();
            SynchronizationContext.SetSynchronizationContext(previous);
            Tizen.TV.FLUX.Component.ComponentEntry.Initialize();

            ViewPlugin.Initialize("org.tizen.p139", null, true);
            var manager = Singleton<ViewPluginManager>.GetInstance();
            var clock = Stopwatch.StartNew();
            while (!manager.Verification("TopBannerVideoView") && clock.ElapsedMilliseconds < 10000)
            {
                TestInput.Frames(20);
            }

            // The home lays the banner out in portrait: the video and info columns fill the banner's width.
            var parent = new FluxView();
            Window.Instance.GetDefaultLayer().Add(parent);
            ViewPluginBase plugin = manager.Create(null, new BannerTile("{\"type\":\"TopBannerVideoView\",\"title\":\"Setup\"}"), parent, 0, true);
            Assert.NotNull(plugin);
            FluxView banner = Named(parent, "TopBannerLayout");
            Assert.Equal(banner.UnitSizeWidth, Named(banner, "leftLayout").UnitSizeWidth + Named(banner, "rightLayout").UnitSizeWidth);
            Assert.Equal(parent.UnitSizeWidth, banner.UnitSizeWidth);
        }
    }
}
