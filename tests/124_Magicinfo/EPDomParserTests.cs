/*
 * Writes a small XML file to the temp folder and reads it with `EPDomParser`. It checks element
 * lists, child lookup, entity decoding, trimming of values, the empty result for a missing child,
 * and failure on a missing file. The file is deleted whatever the outcome.
 */
using System.Collections.Generic;
using System.IO;
using Tizen.TV.Service.Magicinfo.EpCommonApi;
using Xunit;

namespace Tests.P124
{
    public class EPDomParserTests
    {
        [Fact]
        public void ReadsAnXmlFileAndFindsItsElementsAndValues()
        {
            string path = Path.Combine(Path.GetTempPath(), "p124_ep_" + System.Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<?xml version=\"1.0\"?><list><item><name>a &amp; b</name></item><item><name> c </name></item></list>");
            try
            {
                var parser = new EPDomParser();
                Assert.True(parser.ReadXmlFromFile(path));

                // The list starts with one placeholder. `GetElementList` appends to it and returns
                // how many it found: 2 found gives `Count` 3, so the two items sit at indices 1
                // and 2.
                var items = new List<EPXmlElement> { new EPXmlElement() };
                Assert.Equal(2, parser.GetElementList("item", ref items));
                Assert.Equal(3, items.Count);
                // The text "a &amp;amp; b" comes back decoded as "a & b".
                Assert.Equal("a & b", parser.GetElementValue(parser.GetElement(items[1], "name")));
                // " c " comes back trimmed to "c".
                Assert.Equal("c", parser.GetElementValue(parser.GetElement(items[2], "name")));
                // A missing child gives an element whose unmanaged pointer is `IntPtr.Zero`, not
                // null.
                Assert.Equal(System.IntPtr.Zero, parser.GetElement(items[2], "missing").EPXmlElement_Unmanaged_Ptr);
                Assert.False(parser.ReadXmlFromFile(path + ".missing"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
