using System;
using System.Collections.Generic;
using System.Threading;
using Tizen.TV.FLUX.Component;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tests.P120;
using Xunit;

namespace Tests.P004
{
    // The source widget (CobaSourceWidget.dll), loaded by the engine's WidgetLoader from its shared/res as the
    // registry lists it (support-fs-widget), as the first screen starts the loader.
    [Collection("P120 engine")]
    public class SourceWidgetTests
    {
        public SourceWidgetTests(Engine engine)
        {
        }

        private class Screen : TreePresentation
        {
            public readonly List<ExternalWidget> Widgets = new List<ExternalWidget>();
            public override void RegisterWidget(ExternalWidget widget) => Widgets.Add(widget);
        }

        [Fact]
        public void TheViewInformationCommandShowsTheUsbDetailPopup()
        {
            // The FLUX components, as the NUI host initializes them before it starts the widget loader.
            ComponentEntry.Initialize();
            Screen screen = new Screen();
            BPIFactory.SetInstance(screen);
            WidgetLoader.GetInstance();
            for (int i = 0; i < 250 && !ServiceManager.GetInstance().IsServiceReady("launch_usb_detail_info"); i++)
            {
                Thread.Sleep(20);
            }

            // What the Source component's View-information item sends for a USB stick.
            string uiJson = "{\"title\":\"USB\",\"usb_icon\":\"usb.png\",\"ok\":\"OK\",\"device_type\":{\"label\":\"Type\",\"value\":\"USB\"}," +
                "\"name\":{\"label\":\"Name\",\"value\":\"Stick\"},\"picture_mode\":{\"label\":\"Picture\",\"value\":\"Standard\"}," +
                "\"space\":{\"label\":\"Space\",\"total_size\":\"8.00GB\",\"used_size\":\"1.00GB\"}}";
            Assert.True(ServiceManager.GetInstance().InvokeService("launch_usb_detail_info", new Dictionary<string, string> { { "uiJson", uiJson } }));

            ExternalWidget popup = Assert.Single(screen.Widgets);
            Assert.Equal("USBDetailInfoView", popup.GetType().Name);
            Assert.Equal("CobaSourceWidget", popup.GetType().Assembly.GetName().Name);
        }
    }
}
