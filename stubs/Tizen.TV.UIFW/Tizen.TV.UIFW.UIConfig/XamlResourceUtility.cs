// Stand-in for the TV UI config library's XAML resource extension
// (Tizen.TV.UIFW.UIConfig.XamlResourceUtility): gives the path of an image named in XAML, from the
// app's own resources (IsAppResource) or from the common UI resources.
using System;
using System.IO;
using Tizen.Applications;
using Tizen.NUI.Xaml;

namespace Tizen.TV.UIFW.UIConfig
{
    public class XamlResourceUtility : IMarkupExtension<string>
    {
        public string FileName { get; set; }

        public bool IsAppResource { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            if (IsAppResource)
            {
                string res = Application.Current?.DirectoryInfo?.Resource ?? Path.Combine(AppContext.BaseDirectory, "res") + "/";
                return res + FileName;
            }
            return ResourceUtility.GetCommonResourcePath(FileName);
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
    }
}
