/*
 * Holds an entity id together with a group count.
 */
namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class SettingGroup
    {
        public string entityId { get; set; } = "";

        public int GroupCount { get; set; } = 0;

    }

}
