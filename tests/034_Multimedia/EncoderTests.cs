/*
 * Drives the Encoder wrapper through Create, configuration, Start and Stop, and Dispose, along
 * with its StateChanged event, its native type lists and its one-handler-per-event rule. Start
 * before Create or after Dispose throws ObjectDisposedException. Native refusals surface as
 * InvalidOperationException, whose message names the native error.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Multimedia;
using Xunit;

namespace Tests.P034
{
    public class EncoderTests
    {
        [Fact]
        public void EncodingSessionReportsEachStateChangeAndEndsOnDispose()
        {
            var states = new List<EncoderState>();
            var encoder = new Encoder();
            encoder.Create();
            // The handler is attached after Create and the Set calls come before Start, so the
            // recorded states are only Start's Ready and Stop's Idle.
            encoder.StateChanged += (s, e) => states.Add(e.state_);
            encoder.SetType(EncoderType.H264);
            encoder.SetInputType(EncoderInputType.User);
            encoder.SetResolution(0, 1280, 720);
            encoder.SetFramerate(0, 30);
            encoder.SetBitrateEx(0, 4000000);

            encoder.Start();
            encoder.Stop();
            encoder.Dispose();

            Assert.Equal(new[] { EncoderState.Ready, EncoderState.Idle }, states);
            Assert.Throws<ObjectDisposedException>(() => encoder.Start());
            Assert.Throws<InvalidOperationException>(() => encoder.GetHandle());
        }

        [Fact]
        public void NativeRefusalsBecomeExceptionsAndUncreatedEncoderIsRefused()
        {
            Assert.Throws<ObjectDisposedException>(() => new Encoder().Start());

            using var encoder = new Encoder();
            encoder.Create();
            // A width of 0 is refused natively and comes back as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => encoder.SetResolution(0, 0, 720));
            encoder.Start();
            // Starting an encoder that is already running is the native invalid-state error, and
            // the exception message carries its name.
            var twice = Assert.Throws<InvalidOperationException>(() => encoder.Start());
            Assert.Contains("InvalidState", twice.Message);
        }

        [Fact]
        public void TypeListsReadBackTheirEntries()
        {
            using var encoder = new Encoder();
            encoder.Create();
            encoder.GetInputTypeList(EncoderType.H264, out nint inputs);
            // The out parameter is a native pointer to a count and an array; marshalling it into
            // the struct reads both.
            var inputList = Marshal.PtrToStructure<InputTypeList>(inputs);
            Assert.Equal(2, inputList.count);
            Assert.Equal(new[] { EncoderInputType.System, EncoderInputType.User }, inputList.type);

            encoder.GetTypeList(EncoderType.H264, out nint types);
            var typeList = Marshal.PtrToStructure<TypeList>(types);
            Assert.Equal(1, typeList.count);
            Assert.Equal(new[] { EncoderType.H264 }, typeList.type);
        }

        [Fact]
        public void EachEventTakesOneHandlerUntilItIsRemoved()
        {
            using var encoder = new Encoder();
            EventHandler<StateChangedEventArgs> first = (s, e) => { };
            encoder.StateChanged += first;

            // A second handler while one is attached throws rather than joining or replacing the
            // first.
            Assert.Throws<InvalidOperationException>(() => encoder.StateChanged += (s, e) => { });

            encoder.StateChanged -= first;
            encoder.StateChanged += (s, e) => { };
        }
    }
}
