// Stand-in for NUI's XAML loader (Tizen.NUI.Xaml.Extensions.LoadFromXaml): reads the .xaml of the
// calling type (its XamlFilePath, else res/layout/<type name>.xaml, under its assembly's folder),
// sets the root's attributes on the view, creates each child element by its type (x:Arguments
// for the constructor, x:Static and x:String values), sets attributes and property elements,
// adds child views and registers each x:Name in the view's name scope. A DataTemplate makes its
// content anew for each item; "{Binding Name}" sets the property from the binding context's
// property of that name whenever the context changes.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Tizen.NUI.BaseComponents;
using Tizen.NUI.Binding;
using Tizen.NUI.Binding.Internals;

namespace Tizen.NUI.Xaml
{
    public static class Extensions
    {
        private const string X = "http://schemas.microsoft.com/winfx/2009/xaml";

        public static TXaml LoadFromXaml<TXaml>(this TXaml view, Type callingType)
        {
            string path = callingType.GetCustomAttribute<XamlFilePathAttribute>()?.FilePath;
            path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(callingType.Assembly.Location), string.IsNullOrEmpty(path) ? $"res/layout/{callingType.Name}.xaml" : path);
            var root = XDocument.Load(path).Root;
            INameScope scope = null;
            if (view is BindableObject bindable && (scope = NameScope.GetNameScope(bindable)) == null)
                NameScope.SetNameScope(bindable, scope = new NameScope());
            Fill(view, root, scope);
            return view;
        }

        private static object Create(XElement element, INameScope scope)
        {
            if (element.Name.NamespaceName == X)
                return element.Name.LocalName == "Static" ? StaticValue(element, (string)element.Attribute("Member")) : element.Value;
            Type type = TypeOf(element, element.Name);
            if (type.IsEnum)
                return Enum.Parse(type, element.Value.Trim(), true);
            if (type == typeof(DataTemplate))
                return new DataTemplate(() => Create(element.Elements().Single(), null));
            // The constructor taking the x:Arguments (none without them) first, the rest at their defaults.
            object[] args = element.Element(XName.Get("Arguments", X))?.Elements().Select(e => Create(e, scope)).ToArray() ?? new object[0];
            var ctor = type.GetConstructors().Where(c => c.GetParameters().Length >= args.Length && c.GetParameters().Select((p, i) => i < args.Length ? p.ParameterType.IsInstanceOfType(args[i]) : true).All(ok => ok))
                .OrderBy(c => c.GetParameters().Length).First();
            object obj = ctor.Invoke(ctor.GetParameters().Select((p, i) => i < args.Length ? args[i] : p.HasDefaultValue ? p.DefaultValue : (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)).ToArray());
            Fill(obj, element, scope);
            return obj;
        }

        private static void Fill(object obj, XElement element, INameScope scope)
        {
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                if (attribute.Name.NamespaceName == X)
                {
                    if (attribute.Name.LocalName == "Name")
                        scope?.RegisterName(attribute.Value, obj);
                    continue;
                }
                var property = PropertyOf(obj, attribute.Name.LocalName);
                // Only a plain path is read here: in "{Binding Name, Mode=TwoWay}" the whole
                // "Name, Mode=TwoWay" becomes the path, which names no property and so yields
                // null. The value is read again only when the binding context itself changes,
                // never when the context raises PropertyChanged, and it is never written back.
                // NUI's bindings take Mode and other settings and follow property changes.
                if (attribute.Value.StartsWith("{Binding "))
                {
                    string path = attribute.Value.Substring(9).TrimEnd('}').Trim();
                    var bindable = (BindableObject)obj;
                    bindable.BindingContextChanged += (s, e) => property.SetValue(obj, bindable.BindingContext?.GetType().GetProperty(path)?.GetValue(bindable.BindingContext));
                }
                else
                    property.SetValue(obj, Convert(attribute.Value, property.PropertyType, element));
            }
            foreach (var child in element.Elements().Where(e => e.Name.NamespaceName != X))
            {
                if (child.Name.LocalName.Contains('.'))
                {
                    var property = PropertyOf(obj, child.Name.LocalName.Substring(child.Name.LocalName.IndexOf('.') + 1));
                    property.SetValue(obj, Create(child.Elements().Single(), scope));
                }
                else
                    ((View)obj).Add((View)Create(child, scope));
            }
        }

        private static PropertyInfo PropertyOf(object obj, string name) =>
            obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.Name == name && p.CanWrite).OrderBy(p => Depth(obj.GetType(), p.DeclaringType)).FirstOrDefault()
            ?? throw new XamlParseException($"{obj.GetType().Name} has no settable property {name}");

        private static int Depth(Type type, Type declaring)
        {
            int depth = 0;
            for (; type != null && type != declaring; type = type.BaseType)
                depth++;
            return depth;
        }

        private static object Convert(string value, Type type, XElement context)
        {
            if (value.StartsWith("{") && value.EndsWith("}"))
            {
                var parts = value.Substring(1, value.Length - 2).Split(new[] { ' ' }, 2);
                var extension = Activator.CreateInstance(TypeOf(context, NameOf(context, parts[0])));
                foreach (var pair in parts.Length > 1 ? parts[1].Split(',') : new string[0])
                {
                    var kv = pair.Split('=');
                    var property = PropertyOf(extension, kv[0].Trim());
                    property.SetValue(extension, Convert(kv[1].Trim(), property.PropertyType, context));
                }
                // ProvideValue gets null as its service provider in this stub, whereas NUI's XAML
                // loader passes one that describes the target object and property.
                return ((IMarkupExtension)extension).ProvideValue(null);
            }
            if (type == typeof(string) || type == typeof(object))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value, true);
            if (type.IsPrimitive || type == typeof(decimal))
                return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
            var numbers = value.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            var ctor = type.GetConstructors().First(c => c.GetParameters().Length == numbers.Length && c.GetParameters().All(p => p.ParameterType.IsPrimitive));
            return ctor.Invoke(ctor.GetParameters().Select((p, i) => System.Convert.ChangeType(numbers[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
        }

        private static XName NameOf(XElement context, string prefixed)
        {
            int colon = prefixed.IndexOf(':');
            return colon < 0 ? context.GetDefaultNamespace() + prefixed : context.GetNamespaceOfPrefix(prefixed.Substring(0, colon)) + prefixed.Substring(colon + 1);
        }

        private static object StaticValue(XElement context, string member)
        {
            XName name = NameOf(context, member);
            int dot = name.LocalName.LastIndexOf('.');
            Type type = TypeOf(context, XName.Get(name.LocalName.Substring(0, dot), name.NamespaceName));
            string field = name.LocalName.Substring(dot + 1);
            return (object)type.GetField(field)?.GetValue(null) ?? type.GetProperty(field).GetValue(null);
        }

        /// <summary>
        /// A "clr-namespace:N;assembly=A" name is N's type (loaded assemblies first); NUI's own XAML
        /// namespace holds Tizen.NUI, Tizen.NUI.BaseComponents and Tizen.NUI.Binding.
        /// </summary>
        private static Type TypeOf(XElement context, XName name)
        {
            string uri = name.NamespaceName;
            string[] namespaces = uri.StartsWith("clr-namespace:") ? new[] { uri.Substring(14).Split(';')[0] } : new[] { "Tizen.NUI", "Tizen.NUI.BaseComponents", "Tizen.NUI.Binding" };
            string assembly = uri.Contains("assembly=") ? uri.Substring(uri.IndexOf("assembly=") + 9) : null;
            foreach (string ns in namespaces)
            {
                string full = ns + "." + name.LocalName;
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(full)).FirstOrDefault(t => t != null);
                if (type == null && assembly != null)
                {
                    try { type = Assembly.Load(assembly).GetType(full); } catch (IOException) { }
                }
                if (type != null)
                    return type;
            }
            throw new XamlParseException($"No type {name.LocalName} in {uri}");
        }
    }
}
