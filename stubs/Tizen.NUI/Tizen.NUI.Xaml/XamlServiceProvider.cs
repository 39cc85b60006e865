// Stand-in for NUI's XAML service table (Tizen.NUI.Xaml.XamlServiceProvider) handed to markup
// extensions.
using System;
using System.Collections.Generic;

namespace Tizen.NUI.Xaml
{
    public class XamlServiceProvider : IServiceProvider
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public void Add(Type type, object service) => services[type] = service;

        public object GetService(Type serviceType) => services.TryGetValue(serviceType, out object service) ? service : null;
    }
}
