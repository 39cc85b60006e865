/*
 * Turns the FilePath set in XAML markup into a common resource path through
 * ResourceUtility.GetCommonResourcePath.
 */
using System;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.Xaml;

namespace MyFirstPrismApp
{
    public class CommonResourcePathExtension : IMarkupExtension<string>
    {
        public CommonResourcePathExtension()
        {
        }

        public string FilePath { get; set; }

        string IMarkupExtension<string>.ProvideValue(IServiceProvider serviceProvider)
        {
            return ResourceUtility.GetCommonResourcePath(FilePath);
        }

        /// <summary>
        /// The untyped interface method gives the same result as the typed one, whichever of them
        /// the XAML loader calls.
        /// </summary>
        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ResourceUtility.GetCommonResourcePath(FilePath);
        }
    }
}
