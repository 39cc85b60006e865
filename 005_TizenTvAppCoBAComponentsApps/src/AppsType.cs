/*
 * Enumerations naming the kinds of apps updates and apps layers; values count up from zero.
 */
namespace Tizen.Tv.App.CoBA.Components.Apps
{
    public enum AppsType
    {
        AppsLayerUpdate = 0,
        RecentDataUpdate,
        RecommendDataUpdate
    };

    public enum AppsLayerType
    {
        Recent = 0,
        AD,
        Recommend,
        MakeYourSmarthub,
        All,
    };
}
