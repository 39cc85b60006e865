// Stand-in for the Tizen platform's data control result (Tizen.Applications.DataControl.SelectResult): a
// SQL-type answer; this build's providers answer map requests only.
namespace Tizen.Applications.DataControl
{
    public class SelectResult
    {
    }
}
