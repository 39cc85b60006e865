// Stand-in for NUI's TextPageUtil (Tizen.NUI.Utility): splits a text into the pages a text label
// shows. Nothing is measured: a line holds as many characters as the label's width gives at about
// 0.6 point sizes each, a page as many lines as its height gives at 1.3 point sizes plus the line
// spacing each. SetText returns the number of pages; GetText takes a page number from 1.
using System;
using System.Collections.Generic;
using Tizen.NUI.BaseComponents;

namespace Tizen.NUI.Utility
{
    public class TextPageUtil : IDisposable
    {
        private readonly List<string> pages = new List<string>();

        public int SetText(TextLabel textLabel, string text)
        {
            pages.Clear();
            if (textLabel == null || string.IsNullOrEmpty(text))
            {
                return 0;
            }
            float pointSize = textLabel.PointSize > 0 ? textLabel.PointSize : View.TextDefaultPointSize;
            int charsPerLine = Math.Max(1, (int)(textLabel.SizeWidth / (pointSize * View.TextCharWidth)));
            int linesPerPage = Math.Max(1, (int)(textLabel.SizeHeight / (pointSize * View.TextLineHeight + textLabel.LineSpacing)));

            List<string> lines = new List<string>();
            foreach (string paragraph in text.Split('\n'))
            {
                if (paragraph.Length == 0)
                {
                    lines.Add("");
                }
                for (int start = 0; start < paragraph.Length; start += charsPerLine)
                {
                    lines.Add(paragraph.Substring(start, Math.Min(charsPerLine, paragraph.Length - start)));
                }
            }
            for (int first = 0; first < lines.Count; first += linesPerPage)
            {
                pages.Add(string.Join("\n", lines.GetRange(first, Math.Min(linesPerPage, lines.Count - first))));
            }
            return pages.Count;
        }

        public string GetText(int pageNumber)
        {
            return pageNumber >= 1 && pageNumber <= pages.Count ? pages[pageNumber - 1] : string.Empty;
        }

        public void Dispose()
        {
            pages.Clear();
        }
    }
}
