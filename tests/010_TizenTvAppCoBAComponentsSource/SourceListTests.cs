using System;
using System.IO;
using System.Linq;
using System.Threading;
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

        [Fact]
        public void ATilePerInputAndChoosingOneAsksTheTVViewerToSwitch()
        {
            // The platform's source service is up (the file it makes) and has two inputs detected.
            Directory.CreateDirectory("/run/user/5001");
            File.WriteAllText("/run/user/5001/source_service_ready", "");
            Assert.True(PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI1, "HDMI1", 0, -1));
            Assert.True(PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI2, "HDMI2", 0, -1));

            BPIFactory.SetInstance(new TreePresentation());
            ComponentManager manager = ComponentManager.GetInstance();
            Until(() => manager.AvailableClassID("s/source.layer"));
            Component layer = manager.Instance("s/source.layer");
            layer.LoadDepth = 2;
            layer.Run(2);
            Assert.Equal("CompSource", layer.GetType().Assembly.GetName().Name);
            Until(() => layer.Child("s/source.layer.hdmi@HDMI2") != null);
            Assert.Contains("s/source.layer.hdmi@HDMI1", layer.ChildAll().Select(c => c.ID));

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
    }
}
