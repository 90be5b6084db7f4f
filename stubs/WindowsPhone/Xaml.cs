// Stand-in for the Windows Phone runtime's XAML reader: builds what a view's XAML says into its component.
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static XElement Read(Assembly assembly, string name)
        {
            var stream = assembly.GetManifestResourceStream(name);
            return stream == null ? null : XDocument.Load(stream).Root;
        }

        internal static void Load(object component, Uri uri)
        {
            var parts = uri.OriginalString.TrimStart('/').Split(";component/");
            Fill(component, Read(Assembly.Load(parts[0]), parts[1]), component);
        }

        private static void Fill(object obj, XElement element, object root)
        {
            var type = obj.GetType();
            foreach (var a in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var ev = type.GetEvent(a.Name.LocalName);
                if (a.Name == X + "Name")
                {
                    ((FrameworkElement)root).Names[a.Value] = obj;
                }
                else if (ev != null)
                {
                    ev.AddEventHandler(obj, Delegate.CreateDelegate(ev.EventHandlerType, root, a.Value));
                }
                else if (a.Name.Namespace != X)
                {
                    var property = type.GetProperty(a.Name.LocalName);
                    property.SetValue(obj, Value(a.Value, property.PropertyType));
                }
            }
            foreach (var child in element.Elements())
            {
                var dot = child.Name.LocalName.IndexOf('.');
                if (dot > 0)
                {
                    foreach (var e in child.Elements())
                    {
                        Add(obj, type.GetProperty(child.Name.LocalName.Substring(dot + 1)), e, root);
                    }
                }
                else
                {
                    Add(obj, type.GetProperty(type.GetCustomAttribute<ContentPropertyAttribute>().Name), child, root);
                }
            }
        }

        private static void Add(object obj, PropertyInfo property, XElement element, object root)
        {
            var value = Create(element, root);
            var current = property.GetValue(obj);
            if (current is IDictionary dictionary)
            {
                dictionary[(string)element.Attribute(X + "Key")] = value;
            }
            else if (current is IList list)
            {
                list.Add(value);
            }
            else
            {
                property.SetValue(obj, value);
            }
        }

        private static object Create(XElement element, object root)
        {
            var ns = element.Name.NamespaceName;
            // Elements without a clr-namespace are looked up by name among the public types of
            // this stub assembly, so only types defined here can appear in XAML.
            var type = ns.StartsWith("clr-namespace:")
                ? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(ns.Substring(14).Split(';')[0] + "." + element.Name.LocalName)).First(t => t != null)
                : typeof(Xaml).Assembly.GetTypes().First(t => t.IsPublic && t.Name == element.Name.LocalName);
            var obj = Activator.CreateInstance(type);
            Fill(obj, element, root);
            return obj;
        }

        private static object Value(string text, Type type)
        {
            // Only this one binding form is understood, and it is evaluated once when the XAML is
            // read, whereas a real binding keeps tracking its source.
            var binding = Regex.Match(text, @"^\{Binding Path=([\w.]+), Source=\{StaticResource (\w+)\}\}$");
            if (binding.Success)
            {
                var value = Application.Current.Resources[binding.Groups[2].Value];
                foreach (var name in binding.Groups[1].Value.Split('.'))
                {
                    value = value.GetType().GetProperty(name).GetValue(value);
                }
                return value;
            }
            type = Nullable.GetUnderlyingType(type) ?? type;
            return type.IsEnum ? Enum.Parse(type, text) : type == typeof(object) ? text : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
    }
}
