/*
 * Exposes wizard step-control operations through a shared singleton. Every method body here is
 * empty, so the calls change no state, and ChangePage returns WIZARD_CHANGE_PAGE_SUCCESS whatever
 * direction, step or page name it receives.
 */
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.Wizard.Core
{
    sealed class WizardStepControlManager : Singleton<WizardStepControlManager>
    {
        /// <summary>
        /// Outcome codes for a page change; success is 0 and the other two follow in order as 1 and
        /// 2.
        /// </summary>
        public enum WIZARD_CHANGE_PAGE_RESULT
        {
            WIZARD_CHANGE_PAGE_SUCCESS = 0,
            WIZARD_CHANGE_PAGE_IGNORE,

            WIZARD_CHANGE_PAGE_EXIT
        }

        public void ChangeLanguage(bool isReversed)
        {
        }

        public WIZARD_CHANGE_PAGE_RESULT ChangePage(PageMovingDirections movingType, int step, string pageName)
        {
            return WIZARD_CHANGE_PAGE_RESULT.WIZARD_CHANGE_PAGE_SUCCESS;
        }

        public void SetNextPageForced(int pageIndex)
        {
        }

        public void SetNextPageWithSkip(int pageIndex)
        {
        }

        public void RestructOrderedPage()
        {
        }

        public void UpdateStepInfo(string curPage, string prevPage)
        {
        }
    }
}
