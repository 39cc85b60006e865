// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.MapSetResult): the provider's answer to a
// consumer's request.
namespace Tizen.Applications.DataControl
{
    public class MapSetResult
    {
        public MapSetResult(bool result)
        {
            Result = result;
        }

        public bool Result { get; }
    }
}
