/*
 * A widget registered with the BPI that is told when to show and when to hide.
 */
namespace Tizen.TV.Service.CoBA.BPI
{
    public interface ExternalWidget
    {
        void OnShow();
        void OnHide();
    }
}
