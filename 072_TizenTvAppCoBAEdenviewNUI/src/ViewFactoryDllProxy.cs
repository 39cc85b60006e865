/*
 * Adapts a view factory object loaded from a library to IViewFactory<View>. MakeViewFactory
 * returns the object unchanged when it already implements the interface and otherwise wraps it in
 * this proxy. Each proxy method forwards its arguments by name through the base Call method and
 * converts the returned object.
 */
using System;
using System.Drawing;
using Tizen.NUI.BaseComponents;
using Tizen.TV.Service.CoBA.Common;

using BPI = Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Edenview.NUI
{
    internal class ViewFactoryDllProxy : DllProxy, BPI.Library.IViewFactory<View>
    {
        public ViewFactoryDllProxy(object wrappedObject) : base(wrappedObject)
        {
            // Each forwarded method name is passed to AssertMethodExists while the proxy is built,
            // before any call reaches the wrapped object.
            AssertMethodExists(nameof(GetSupportedUiTypes));
            AssertMethodExists(nameof(CanCreateView));
            AssertMethodExists(nameof(CreateOrUpdateView));
            AssertMethodExists(nameof(GetUnfocusedSize));
            AssertMethodExists(nameof(GetFocusedSize));
            AssertMethodExists(nameof(OnFocused));
            AssertMethodExists(nameof(OnUnfocused));
            AssertMethodExists(nameof(OnClicked));

            FSLogger.Debug($"ViewFactoryDllProxy for {wrappedObject?.ToString()} done");
        }

        public string[] GetSupportedUiTypes()
        {
            // This is a direct cast, so a result of another type throws InvalidCastException here,
            // and in CanCreateView a null result throws when unboxed to bool.
            return (string[])Call(nameof(GetSupportedUiTypes));
        }

        public bool CanCreateView(string json)
        {
            return (bool)Call(nameof(CanCreateView), json);
        }

        public View CreateOrUpdateView(string json, View oldView)
        {
            // GetType is only called when the factory returns an object.
            object ret = Call(nameof(CreateOrUpdateView), json, oldView);

            FSLogger.Error($"Type of returned object is {ret?.GetType().FullName}");

            // Unlike the direct casts above, a result that is not a View becomes null rather than
            // an exception.
            return ret as View;
        }


        public Size? GetUnfocusedSize(string json)
        {
            // The as Size? conversion yields null when the factory returns null or anything other
            // than a System.Drawing.Size.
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

        public static BPI.Library.IViewFactory<View> MakeViewFactory(object factoryObj)
        {
            if (factoryObj is BPI.Library.IViewFactory<View> f) {
                return f;
            }
            else {
                return new ViewFactoryDllProxy(factoryObj);
            }
        }
    }
}
