// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.MapRemoveResult): the provider's answer to a
// consumer's request.
namespace Tizen.Applications.DataControl
{
    public class MapRemoveResult
    {
        public MapRemoveResult(bool result)
        {
            Result = result;
        }

        public bool Result { get; }
    }
}
