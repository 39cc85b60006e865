// README's example preview plug-in for 058_PreviewUpdater: each update adds a line to preview.txt beside the library.
using System;
using System.IO;

namespace Example
{
    public class UpdatePreview
    {
        public void Update()
        {
            File.AppendAllText(Path.Combine(Path.GetDirectoryName(typeof(UpdatePreview).Assembly.Location), "preview.txt"), DateTime.Now.ToString("o") + "\n");
        }
    }
}
