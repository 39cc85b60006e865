// Stand-in for the Tizen platform's data control bulk result (Tizen.Applications.DataControl.BulkResultData):
// each item's bundle with its result code.
using System;
using System.Collections.Generic;

namespace Tizen.Applications.DataControl
{
    public class BulkResultData : IDisposable
    {
        private readonly List<KeyValuePair<Bundle, int>> _data = new List<KeyValuePair<Bundle, int>>();

        public void Add(Bundle data, int result)
        {
            _data.Add(new KeyValuePair<Bundle, int>(data ?? throw new ArgumentNullException(nameof(data)), result));
        }

        public int GetCount() => _data.Count;

        public Bundle GetData(int index) => _data[index].Key;

        public int GetResult(int index) => _data[index].Value;

        public void Dispose()
        {
        }
    }
}
