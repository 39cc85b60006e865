/*
 * Plain holder for a single app_id string that starts out empty.
 */
namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    public class ExternalExtension
    {
        public string app_id { get; set; } = "";
    }
}
