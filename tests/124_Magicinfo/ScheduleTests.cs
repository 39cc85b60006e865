/*
 * Builds a program tree by hand and checks the exact XML that `createXMLInterface` returns through
 * its ref string. Dates are written from tm-style fields, and a schedule whose playlist holds
 * content writes that playlist instead of its single content. `MIStringParser` is checked too:
 * reading a file gives the text and its length, and parsing text with no schedule gives no
 * container.
 */
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.Magicinfo.MiCommonApi;
using Xunit;

namespace Tests.P124
{
    public class ScheduleTests
    {
        /// <summary>
        /// Builds content with an id, a duration and one file.
        /// </summary>
        private static stContent Content(string id, string file, int duration)
        {
            return new stContent { content_id = id, duration = duration, file = new stFile { name = file } };
        }

        [Fact]
        public void CreateXmlBuildsTheProgramFromItsChannelsFramesAndSchedules()
        {
            var single = new stSchedule { playlist = new stPlaylist(), content = Content("c1", "a.mp4", 10), duration = 60 };
            // `tm_year` is counted from 1900 and `tm_mon` from zero. So `stop_date`'s `tm_mon` of
            // 1 is written as month "02", and the `start_date` month left at 0 is written as "01".
            single.start_date.tm_year = 126;
            single.start_date.tm_mday = 2;
            single.stop_date.tm_year = 126;
            single.stop_date.tm_mon = 1;
            single.stop_date.tm_mday = 28;
            single.start_time.tm_hour = 9;
            // The playlist has entries, so this content with id "ignored" never appears in the
            // expected XML.
            var list = new stSchedule { playlist = new stPlaylist(), content = Content("ignored", "x.mp4", 1), duration = 30 };
            list.playlist.content.Add(Content("p1", "b.jpg", 5));
            list.playlist.content.Add(Content("p2", "c.jpg", 7));
            var frame = new stFrame();
            frame.frame_schedule.Add(single);
            frame.frame_schedule.Add(list);
            var channel = new stChannel { channel_no = 3, channel_name = "Lobby" };
            channel.frame.Add(frame);
            var program = new stProgram();
            program.channel.Add(channel);

            string xml = null;
            // With `BY_REFERENCE` the XML comes back in the ref string `xml`, which starts out
            // null.
            Assert.True(UIScheduleWrapper.createXMLInterface(ref program, "", ref xml, write_location.BY_REFERENCE));

            // The second schedule's tm fields are left untouched, so they are written as year
            // 1900, month 01, day 00 and time 00:00:00. A zero day is not adjusted.
            Assert.Equal(
                "<program><channel no=\"3\" name=\"Lobby\"><frame>" +
                "<schedule start_date=\"2026-01-02\" stop_date=\"2026-02-28\" start_time=\"09:00:00\" duration=\"60\"><content id=\"c1\" duration=\"10\"><file name=\"a.mp4\"/></content></schedule>" +
                "<schedule start_date=\"1900-01-00\" stop_date=\"1900-01-00\" start_time=\"00:00:00\" duration=\"30\"><playlist>" +
                "<content id=\"p1\" duration=\"5\"><file name=\"b.jpg\"/></content><content id=\"p2\" duration=\"7\"><file name=\"c.jpg\"/></content>" +
                "</playlist></schedule></frame></channel></program>", xml);
        }

        [Fact]
        public void ReadFileGivesTheTextAndItsLengthAndLeavesTheTextWhenTheFileIsMissing()
        {
            string path = Path.Combine(Path.GetTempPath(), "p124_schedule_" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<schedule/>");
            try
            {
                string text = null;
                // 11 is the length of "<schedule/>".
                Assert.Equal(11, MIStringParser.ReadFile(path, ref text));
                Assert.Equal("<schedule/>", text);

                string kept = "before";
                // A missing file returns 0 and leaves the ref string as it was.
                Assert.Equal(0, MIStringParser.ReadFile(path + ".missing", ref kept));
                Assert.Equal("before", kept);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void LoadParserGivesNoContainerWhenNoScheduleIsParsed()
        {
            // A document with no parsed schedule gives null, not an empty container.
            Assert.Null(MIStringParser.LoadParser("<schedule/>"));
        }
    }
}
