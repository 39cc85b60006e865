/*
 * Pairs a line number with a file name so HTraceContext can tell whether a trace site was seen
 * before.
 */
namespace Tizen.TV.System.HT
{
    internal class UniqueKey
    {
        public int lineNum { get; set; }
        public string filePath { get; set; }

        public UniqueKey(int line, string file)
        {
            lineNum = line;
            filePath = file;
        }
    }
}
