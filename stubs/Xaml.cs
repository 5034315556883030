// Stand-in for the phone's XAML parser: builds a .xaml onto its component. An element or member
// that this stand-in lacks fails with its name, as a XAML parse error does on the phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Linq;

namespace System.Windows.Markup
{
    public class XamlParseException : Exception
    {
        public XamlParseException(string message) : base(message)
        {
        }
    }

    /// <summary>Names the property that an element's child elements fill.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    internal class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private static readonly XNamespace Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        private readonly object component;
        private readonly Dictionary<string, object> names = new Dictionary<string, object>();

        private XamlLoader(object component)
        {
            this.component = component;
        }

        internal static void Load(object component, Stream xaml)
        {
            var loader = new XamlLoader(component);
            XElement root = XDocument.Load(xaml).Root;
            if (!loader.TypeOf(root.Name).IsInstanceOfType(component))
                throw new XamlParseException(component.GetType().Name + " is no " + root.Name.LocalName);
            if (component is FrameworkElement)
                ((FrameworkElement)component).NameScope = loader.names;
            loader.Fill(component, root);
        }

        /// <summary>The default namespace is this stand-in's System.Windows types; clr-namespace
        /// ones come from the named assembly, or the component's.</summary>
        private Type TypeOf(XName name)
        {
            Type type = null;
            string clr = name.NamespaceName;
            // In this stub an element in the presentation namespace is looked up only among the
            // exported System.Windows types of this assembly, taking the first one whose name
            // matches. On the phone the namespace maps to the platform's own controls, so an
            // element the platform knows still throws "Unknown element" here if this assembly does
            // not define it.
            if (name.Namespace == Presentation)
                type = typeof(Application).Assembly.GetExportedTypes().FirstOrDefault(t => t.Name == name.LocalName && t.Namespace.StartsWith("System.Windows"));
            else if (clr.StartsWith("clr-namespace:"))
            {
                string[] parts = clr.Substring("clr-namespace:".Length).Split(';');
                Assembly assembly = parts.Length > 1 ? Assembly.Load(parts[1].Substring("assembly=".Length)) : component.GetType().Assembly;
                type = assembly.GetType(parts[0] + "." + name.LocalName);
            }
            if (type == null)
                throw new XamlParseException("Unknown element " + name.LocalName);
            return type;
        }

        private object Create(XElement element)
        {
            object created = Activator.CreateInstance(TypeOf(element.Name));
            Fill(created, element);
            return created;
        }

        private void Fill(object target, XElement element)
        {
            if (target is Storyboard)
                ((Storyboard)target).NameScope = component as FrameworkElement;
            foreach (XAttribute attribute in element.Attributes())
            {
                string name = attribute.Name.LocalName;
                EventInfo eventInfo = target.GetType().GetEvent(name);
                if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class")
                    continue;
                if (attribute.Name == X + "Name")
                {
                    names[attribute.Value] = target;
                    if (target is FrameworkElement)
                        ((FrameworkElement)target).Name = attribute.Value;
                }
                else if (name.Contains("."))
                {
                    // Owner.Property: an attached property, the owner's static OwnerProperty field.
                    XNamespace ns = attribute.Name.Namespace == XNamespace.None ? Presentation : attribute.Name.Namespace;
                    string[] parts = name.Split('.');
                    FieldInfo field = TypeOf(ns + parts[0]).GetField(parts[1] + "Property");
                    if (field == null)
                        throw new XamlParseException("Unknown member " + name);
                    var property = (DependencyProperty)field.GetValue(null);
                    ((DependencyObject)target).SetValue(property, Convert(attribute.Value, property.PropertyType));
                }
                else if (eventInfo != null)
                {
                    MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    if (handler == null)
                        throw new XamlParseException("No handler " + attribute.Value + " for " + name);
                    eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, handler));
                }
                else
                {
                    PropertyInfo property = Property(target, name);
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
                }
            }
            foreach (XElement child in element.Elements())
            {
                // Type.Property elements fill that property; other children fill the content.
                string[] parts = child.Name.LocalName.Split('.');
                if (parts.Length == 2)
                {
                    foreach (XElement item in child.Elements())
                        Add(target, Property(target, parts[1]), item);
                }
                else
                {
                    var content = (ContentPropertyAttribute)Attribute.GetCustomAttribute(target.GetType(), typeof(ContentPropertyAttribute));
                    if (content == null)
                        throw new XamlParseException(target.GetType().Name + " takes no content");
                    Add(target, Property(target, content.Name), child);
                }
            }
        }

        private void Add(object target, PropertyInfo property, XElement element)
        {
            object item = Create(element);
            object value = property.GetValue(target);
            if (value is IDictionary)
                ((IDictionary)value).Add((string)element.Attribute(X + "Key") ?? (string)element.Attribute(X + "Name"), item);
            else if (value is IList)
                ((IList)value).Add(item);
            else
                property.SetValue(target, item);
        }

        private static PropertyInfo Property(object target, string name)
        {
            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null)
                throw new XamlParseException("Unknown member " + name + " of " + target.GetType().Name);
            return property;
        }

        /// <summary>
        /// Only the types tested below are converted, and any other type throws. On the phone XAML
        /// also converts through a type's own converter, so an attribute that loads there can fail
        /// here.
        /// </summary>
        private static object Convert(string text, Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(string) || type == typeof(object))
                return text;
            if (type.IsEnum)
                return Enum.Parse(type, text);
            if (type == typeof(double))
                return double.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(int))
                return int.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(bool))
                return bool.Parse(text);
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            if (type == typeof(GridLength))
                return new GridLength(text);
            if (type == typeof(Brush))
                return new SolidColorBrush(text);
            if (type == typeof(Thickness))
            {
                double[] lengths = text.Split(',').Select(length => double.Parse(length, CultureInfo.InvariantCulture)).ToArray();
                return lengths.Length == 1 ? new Thickness(lengths[0]) : new Thickness(lengths[0], lengths[1], lengths[2], lengths[3]);
            }
            throw new XamlParseException("Cannot set " + type.Name + " from " + text);
        }
    }
}
