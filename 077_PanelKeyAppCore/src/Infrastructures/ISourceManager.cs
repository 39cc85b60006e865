/*
 * Input-source checks, plus preparing source data and moving to the next source when one is
 * available.
 */
namespace PanelKeyApp.Core.Infrastructures
{
    public interface ISourceManager
    {
        void PrepareSourceData();
        bool CanSwitchToNextSource();
        void SwitchToNextSource();
        bool IsPCSource();
        bool IsDPSource();
        bool IsExternalSource();
        bool IsTVPlusAvailable();
    }
}
