// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.MapAddResult): the provider's answer to a
// consumer's request.
namespace Tizen.Applications.DataControl
{
    public class MapAddResult
    {
        public MapAddResult(bool result)
        {
            Result = result;
        }

        public bool Result { get; }
    }
}
