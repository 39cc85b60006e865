// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.MapGetResult):
// the values a provider answers to a map get request.
namespace Tizen.Applications.DataControl
{
    public class MapGetResult
    {
        public MapGetResult(string[] valueList, bool result)
        {
            ValueList = valueList;
            Result = result;
        }

        public string[] ValueList { get; }

        public bool Result { get; }
    }
}
