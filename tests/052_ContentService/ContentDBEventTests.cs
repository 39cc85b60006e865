/*
 * Plays the Content Service's end of the preview ports. A MessagePort named preview-event-receiver
 * records the request_type of each message ContentDBEvent sends, and Send pushes bundles to the
 * event's own port. The tests check that Listen subscribes and StopListening unsubscribes, and
 * that messages become ContentDBEventArgs. They also check that Listen fails when the service port
 * is not listening. The constructor starts that port listening and Dispose closes it.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.Service.ContentService;
using Xunit;

namespace Tests.P052
{
    // The Content Service's side of the preview ports, played by the test.
    public class ContentDBEventTests : IDisposable
    {
        private readonly MessagePort _service = new MessagePort("preview-event-receiver", false);
        private readonly List<string> _requests = new List<string>();
        private readonly List<ContentDBEventArgs> _events = new List<ContentDBEventArgs>();

        public ContentDBEventTests()
        {
            _service.MessageReceived += (s, e) =>
            {
                e.Message.TryGetItem("request_type", out string request);
                _requests.Add(request);
            };
            _service.Listen();
        }

        public void Dispose() => _service.Dispose();

        private void Send(ContentDBEvent ev, string package, string sectionId, string operation)
        {
            using (var msg = new Bundle())
            {
                // Keys are added only for non-null arguments, so a test can leave out the package,
                // section or operation.
                if (package != null) msg.AddItem("app_pkg_name", package);
                if (sectionId != null) msg.AddItem("section_id", sectionId);
                if (operation != null) msg.AddItem("OPERATION", operation);
                // Sent to this app's port named by the event; after StopListening that port is
                // gone and Send throws InvalidOperationException.
                _service.Send(msg, "this.app", ev.GetPortName());
            }
        }

        [Fact]
        public void ListeningSubscribesAndPreviewUpdatesReachTheHandlerUntilStopped()
        {
            var ev = new ContentDBEvent();
            ev.EventReceived += (s, e) => _events.Add(e);
            ev.Listen();
            // Listen sends exactly one subscribe request before returning.
            Assert.Equal(new[] { "SubscribePreviewEvent" }, _requests);

            Send(ev, "org.example.tiles", "7", "MODIFY");
            // Stopping sends the unsubscribe request and closes the event's port, so the next send
            // fails.
            ev.StopListening();
            Assert.Throws<InvalidOperationException>(() => Send(ev, "org.example.tiles", "8", "MODIFY"));

            Assert.Equal(new[] { "SubscribePreviewEvent", "UnsubscribePreviewEvent" }, _requests);
            var only = Assert.Single(_events);
            Assert.Equal("org.example.tiles", only.PackageName);
            Assert.Equal(ContentDBOperationType.Modify, only.Operation);
            Assert.Equal("7", only.ID);
        }

        [Fact]
        public void TheSectionIdTellsTheOperationAndAMessageWithoutPackageIsDropped()
        {
            var ev = new ContentDBEvent();
            ev.EventReceived += (s, e) => _events.Add(e);
            ev.Listen();
            try
            {
                // No section gives InsertAll, and "delete" gives DeleteAll with an empty ID. A
                // numeric section with no operation gives Undefined with that ID. The message
                // without a package raises nothing, which leaves three events.
                Send(ev, "p", null, null);
                Send(ev, "p", "delete", null);
                Send(ev, "p", "12", null);
                Send(ev, null, "12", "MODIFY");
            }
            finally
            {
                ev.StopListening();
            }

            Assert.Equal(3, _events.Count);
            Assert.Equal(ContentDBOperationType.InsertAll, _events[0].Operation);
            Assert.Equal(ContentDBOperationType.DeleteAll, _events[1].Operation);
            Assert.Equal("", _events[1].ID);
            Assert.Equal(ContentDBOperationType.Undefined, _events[2].Operation);
            Assert.Equal("12", _events[2].ID);
        }

        [Fact]
        public void ListenFailsWhenTheContentServiceIsNotThere()
        {
            // With the service port closed, Listen cannot deliver its subscribe request and
            // throws.
            _service.StopListening();
            var ev = new ContentDBEvent();
            Assert.Throws<InvalidOperationException>(() => ev.Listen());
        }
    }
}
