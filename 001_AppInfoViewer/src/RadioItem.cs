/*
 * Extends the TV RadioButton so that selecting an option writes a device setting before the base
 * selection runs. Name chooses which group is handled and Index chooses the option. For
 * 'serverEnabledItems', index 0 sets the server-upgrade vconf key true and index 1 sets it false.
 * For 'WASAppAutoUpdateItems', index 0 deletes the update-fail file and index 1 creates it empty.
 */
using System;
using System.IO;

using Tizen.NUI;
using Tizen.NUI.BaseComponents;
using Tizen.TV.NUI;
using Tizen.TV.System;

using static AppInfoViewer.ComDef;

namespace AppInfoViewer
{
    internal class RadioItem: RadioButton{
        /// <summary>
        /// Must be set after construction to one of the two group names. Any other value, including
        /// the default empty string, runs only the base selection.
        /// </summary>
        public string Name = "";
        public RadioItem(RadioButton.Attributes attr) : base(attr)
        {
        }
        protected override void OnSelected(){
            if ("serverEnabledItems" == Name) {
                Tizen.Log.Info(LOG_TAG, "Server upgrade enabled button is selected: "+ Index.ToString());
                int err = 0;
                if(Index == 0) {
                    err = Vconf.SetBool(VCONF_SERVER_UPGRADE_ENABLED, true);
                }
                else if (Index == 1) {
                    err = Vconf.SetBool(VCONF_SERVER_UPGRADE_ENABLED, false);
                }
                
                // A nonzero result from Vconf.SetBool is logged, not thrown. Indices other than 0
                // and 1 leave err at 0.
                if (err != 0) {
                    Tizen.Log.Info(LOG_TAG, "Failed to set vconf value: "+ err.ToString());
                }
            }
            else if ("WASAppAutoUpdateItems" == Name) {
                Tizen.Log.Info(LOG_TAG, "WAS App Auto Update button is selected: " + Index.ToString());
                bool isSetOK = false;

                if(Index == 0) {
                    File.Delete(APP_UPDATE_FAIL_FILE);
                    // Success is checked by testing for the file again, because File.Delete does
                    // not report a file that was already missing.
                    isSetOK = !File.Exists(APP_UPDATE_FAIL_FILE);
                }
                else if (Index == 1) {
                    var sw = new StreamWriter(APP_UPDATE_FAIL_FILE);
                    sw.Close();
                    isSetOK = File.Exists(APP_UPDATE_FAIL_FILE);
                }

                if (!isSetOK) {
                    Tizen.Log.Info(LOG_TAG, "Failed to set the item: " + Index.ToString());
                }
            }

            // Base selection handling runs after the setting is written, whatever the group name.
            base.OnSelected();
        } 
    }
}
