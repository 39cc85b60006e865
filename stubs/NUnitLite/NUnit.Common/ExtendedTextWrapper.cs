// Stand-in for NUnitLite's ExtendedTextWrapper (NUnit.Common): a text writer that passes everything on
// to the writer it wraps.
using System.IO;
using System.Text;

namespace NUnit.Common
{
    /// <summary>
    /// Forwards writes, flushes and disposal to the wrapped writer.
    /// </summary>
    public class ExtendedTextWrapper : TextWriter
    {
        private readonly TextWriter _writer;

        public ExtendedTextWrapper(TextWriter writer)
        {
            _writer = writer;
        }

        public override Encoding Encoding => _writer.Encoding;

        public override void Write(char value) => _writer.Write(value);

        public override void Write(string value) => _writer.Write(value);

        public override void WriteLine(string value) => _writer.WriteLine(value);

        public override void Flush() => _writer.Flush();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _writer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
