// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.MapBulkAddResult):
// the provider's answer to a map bulk add request.
namespace Tizen.Applications.DataControl
{
    public class MapBulkAddResult
    {
        public MapBulkAddResult(BulkResultData bulkResultData, bool result)
        {
            BulkResultData = bulkResultData;
            Result = result;
        }

        public BulkResultData BulkResultData { get; }

        public bool Result { get; }
    }
}
