/*
 * Holds one source entry's type, icon path, display name and device type, together with the
 * component created in the constructor that displays it. The constructor fills placeholder values.
 * setItem overwrites all four fields and then passes only the icon and name on to the component.
 * showLoading forwards to the component's loading display.
 */
using Tizen.NUI.Binding;
using Tizen.TV.FLUX;
using Tizen.TV.FLUX.Component;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Wizard;

namespace Tizen.TV.Prism.Source
{
    public class SourceLayout
    {
        public Component_L_FlexV_D66A8041 baseLayout;
        public int nSourceType;
        public string iconPath;
        public string sourceName;
        public int nDeviceType;

        /**
         * Constructor of SourceLayout
         *
         * @param[in] _nSourceType Source Type
         */
        public SourceLayout(int _nSourceType)
        {
            baseLayout = new Component_L_FlexV_D66A8041();
            nSourceType = _nSourceType;
            // Until setItem runs, the entry shows the common HDMI icon and the name "Unknown".
            iconPath = Tizen.TV.UIFW.UIConfig.ResourceUtility.GetCommonResourcePath("i_icon_device_m_hdmi");
            sourceName = "Unknown";
            // -1 stands until setItem supplies a real device type.
            nDeviceType = -1;
        }

        public void showLoading()
        {
            FSLogger.Info("Source Layout Show Loading");
            // The null-conditional call makes this a no-op if baseLayout has been cleared.
            baseLayout?.ShowLoading();
        }

        /**
         * set all property of Layout
         *
         * @param[in] srcType source type
         * @param[in] iconPath icon image file path
         * @param[in] name Source Name
         * @param[in] devType Device Type
         */
        public void setItem(in int srcType, in string iconPath, in string name, in int devType)
        {
            FSLogger.Info("IconPath : " + iconPath + ", sourceName : " + name);
            nSourceType = srcType;
            this.iconPath = iconPath;
            sourceName = name;
            nDeviceType = devType;
            FSLogger.Info($"IconPath : {this.iconPath}, sourceName : {sourceName}, nDeviceType: {nDeviceType}");
            // The component receives only the icon and name. The source and device types stay in
            // this object's public fields.
            baseLayout?.SetIconPath(iconPath);
            baseLayout?.SetSourceName(name);
        }
    }

}
