using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ComponentEntry = Tizen.TV.FLUX.Component.ComponentEntry;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tests.P120;
using Xunit;
using PlatformSourceList = Tizen.TV.Service.SourceList.SourceList;

namespace Tests.P010
{
    // The source package (CompSource.dll with its ResourceSource.dll and TextResourceSource.dll), loaded by the
    // engine from its shared/res as the registry lists it.
    [Collection("P120 engine")]
    public class SourceListTests
    {
        public SourceListTests(Engine engine)
        {
        }

        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 250 && !done(); i++)
            {
                Thread.Sleep(20);
            }
        }

        // The source layer, with the two inputs' tiles, on the given presentation.
        private static Component SourceLayer(BPIBase presentation)
        {
            // The platform's source service is up (the file it makes) and has two inputs detected.
            Directory.CreateDirectory("/run/user/5001");
            File.WriteAllText("/run/user/5001/source_service_ready", "");
            Assert.True(PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI1, "HDMI1", 0, -1));
            Assert.True(PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI2, "HDMI2", 0, -1));

            BPIFactory.SetInstance(presentation);
            ComponentManager manager = ComponentManager.GetInstance();
            Until(() => manager.AvailableClassID("s/source.layer"));
            Component layer = manager.Instance("s/source.layer");
            layer.LoadDepth = 2;
            layer.Run(2);
            Assert.Equal("CompSource", layer.GetType().Assembly.GetName().Name);
            Until(() => layer.Child("s/source.layer.hdmi@HDMI2") != null);
            Assert.Contains("s/source.layer.hdmi@HDMI1", layer.ChildAll().Select(c => c.ID));
            return layer;
        }

        [Fact]
        public void ATilePerInputAndChoosingOneAsksTheTVViewerToSwitch()
        {
            Component layer = SourceLayer(new TreePresentation());

            // Choosing the tile hands the switch to the TV viewer; the platform stand-in has no such app here and
            // refuses the launch, which the component logs.
            TextWriter console = Console.Error;
            StringWriter log = new StringWriter();
            Console.SetError(TextWriter.Synchronized(log));
            try
            {
                Component hdmi2 = layer.Child("s/source.layer.hdmi@HDMI2");
                hdmi2.OnSelected(hdmi2.CurrentElement);
            }
            finally
            {
                Console.SetError(console);
            }
            Assert.Contains("ChangeSource - SourceChangeViaTVViewer", log.ToString());
            Assert.Contains("Application not found: org.tizen.tv-viewer", log.ToString());
        }

        private class Screen : TreePresentation
        {
            public readonly List<ExternalWidget> Widgets = new List<ExternalWidget>();
            public override void RegisterWidget(ExternalWidget widget) => Widgets.Add(widget);
        }

        [Fact]
        public void TheEditMenuItemOpensTheSourceWidgetsEditPopup()
        {
            // The source widget (004) loaded as the first screen starts the widget loader.
            ComponentEntry.Initialize();
            Screen screen = new Screen();
            Component layer = SourceLayer(screen);
            WidgetLoader.GetInstance();
            Until(() => ServiceManager.GetInstance().IsServiceReady("launch_edit_source_popup"));

            Component hdmi2 = layer.Child("s/source.layer.hdmi@HDMI2");
            var edit = hdmi2.CurrentElement.Menu.Single(m => m.GetType().Name == "EditMenuItem");
            edit.OnSelected();
            ExternalWidget popup = Assert.Single(screen.Widgets);
            Assert.Equal("EditSourcePopupView", popup.GetType().Name);
            Assert.Equal("CobaSourceWidget", popup.GetType().Assembly.GetName().Name);
        }
    }
}
