/*
 * Adapts any object to IViewFactory<View>. MakeViewFactory returns the object itself when it
 * already implements the interface, and otherwise wraps it in this proxy. The proxy forwards each
 * interface method by name through DllProxy.Call and converts the returned object to the
 * interface's type. At construction, the proxy passes every forwarded method name to
 * AssertMethodExists.
 */
using System;
using System.Drawing;

using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class ViewFactoryDllProxy : DllProxy, IViewFactory<View>
    {
        public ViewFactoryDllProxy(object wrappedObject) : base(wrappedObject)
        {
            AssertMethodExists(nameof(GetSupportedUiTypes));
            AssertMethodExists(nameof(CanCreateView));
            AssertMethodExists(nameof(CreateOrUpdateView));
            AssertMethodExists(nameof(GetUnfocusedSize));
            AssertMethodExists(nameof(GetFocusedSize));
            AssertMethodExists(nameof(OnFocused));
            AssertMethodExists(nameof(OnUnfocused));
            AssertMethodExists(nameof(OnClicked));
            FSLogger.Debug("ViewFactoryDllProxy done for " + wrappedObject);
        }

        public string[] GetSupportedUiTypes()
        {
            // The direct cast lets null through but throws InvalidCastException for any other
            // non-array result.
            return (string[])Call(nameof(GetSupportedUiTypes));
        }

        public bool CanCreateView(string json)
        {
            // Unboxing a null or non-bool result to bool throws.
            return (bool)Call(nameof(CanCreateView), json);
        }

        public View CreateOrUpdateView(string json, View oldView)
        {
            object ret = Call(nameof(CreateOrUpdateView), json, oldView);
            FSLogger.Error("Type of returned object is " + ret?.GetType().FullName);
            // A result that is not a View becomes null after its type name has been logged.
            return ret as View;
        }

        public Size? GetUnfocusedSize(string json)
        {
            // A boxed Size unboxes to Size?, while null or any other type yields null.
            return Call(nameof(GetUnfocusedSize), json) as Size?;
        }

        public Size? GetFocusedSize(string json)
        {
            return Call(nameof(GetFocusedSize), json) as Size?;
        }

        public void OnFocused(View view)
        {
            Call(nameof(OnFocused), view);
        }

        public void OnUnfocused(View view)
        {
            Call(nameof(OnUnfocused), view);
        }

        public void OnClicked(View view)
        {
            Call(nameof(OnClicked), view);
        }


        /// <summary>
        /// Example: a factory that implements IViewFactory&lt;View&gt; is returned unchanged, while
        /// a plain object that only has same-named methods gets wrapped.
        /// </summary>
        public static IViewFactory<View> MakeViewFactory(object factoryObj)
        {
            IViewFactory<View> result = factoryObj as IViewFactory<View>;
            if (result != null) return result;

            return new ViewFactoryDllProxy(factoryObj);
        }
    }
}
