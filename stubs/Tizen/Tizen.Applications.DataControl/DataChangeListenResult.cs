// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.DataChangeListenResult):
// the provider's answer to a consumer asking to hear its data changes.
namespace Tizen.Applications.DataControl
{
    public class DataChangeListenResult
    {
        public DataChangeListenResult(ResultType result)
        {
            Result = result;
        }

        public ResultType Result { get; }
    }
}
