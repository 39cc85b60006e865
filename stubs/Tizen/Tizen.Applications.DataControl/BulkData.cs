// Stand-in for the Tizen platform's data control bulk data (Tizen.Applications.DataControl.BulkData):
// a list of bundles, one per item of a bulk request.
using System;
using System.Collections.Generic;

namespace Tizen.Applications.DataControl
{
    public class BulkData : IDisposable
    {
        private readonly List<Bundle> _data = new List<Bundle>();

        public void Add(Bundle data)
        {
            _data.Add(data ?? throw new ArgumentNullException(nameof(data)));
        }

        public int GetCount() => _data.Count;

        public Bundle GetData(int index)
        {
            if (index < 0 || index >= _data.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return _data[index];
        }

        public void Dispose()
        {
        }
    }
}
