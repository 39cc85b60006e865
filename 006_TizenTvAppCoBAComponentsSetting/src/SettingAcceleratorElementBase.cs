/*
 * Abstract element base whose UpdateEnable and Update do nothing unless overridden. UpdateMenu
 * sets one enable flag on every item in Menu and refreshes each item.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public abstract class SettingAcceleratorElementBase : Element
    {
        #region constructors

        public SettingAcceleratorElementBase(Entity parent)
            : base(parent, null)
        {
        }

        #endregion

        #region methods

        public virtual void UpdateEnable(bool enable)
        {
        }

        internal void UpdateMenu(bool enable)
        {
            // With no Menu there is nothing to update.
            if (Menu == null)
            {
                return;
            }

            foreach (MenuItem item in Menu)
            {
                // Enable is set before Update, so each item refreshes with its new state.
                item.Enable = enable;
                item.Update();
            }
        }

        public override void Update()
        {
        }
        #endregion

    }
}
