// Stand-in for Silverlight for Windows Phone's System.Windows: only what HappyTap uses, with no
// renderer and no layout, so layout properties are only stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Resources;
using Microsoft.Phone;

namespace System.Windows
{
    public class Application
    {
        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
            Resources = new Dictionary<object, object>();
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        /// <summary>
        /// Can be set any number of times in this stub; Silverlight lets the root visual be set
        /// only once.
        /// </summary>
        public UIElement RootVisual { get; set; }
        public Dictionary<object, object> Resources { get; private set; }
        public List<object> ApplicationLifetimeObjects { get; private set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal bool RaiseUnhandledException(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null)
                UnhandledException(this, args);
            return args.Handled;
        }

        /// <summary>
        /// "/Assembly;component/Path" is a resource of that assembly; any other relative path is a
        /// file of the app's package, the output folder. Null where there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            Stream stream = Open(uriResource.OriginalString);
            return stream == null ? null : new StreamResourceInfo(stream);
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            Stream xaml = Open(resourceLocator.OriginalString);
            if (xaml == null)
                throw new XamlParseException("No resource " + resourceLocator);
            XamlLoader.Load(component, xaml);
        }

        private static Stream Open(string path)
        {
            const string component = ";component/";
            int at = path.IndexOf(component);
            if (path.StartsWith("/") && at > 0)
                return Assembly.Load(path.Substring(1, at - 1)).GetManifestResourceStream(path.Substring(at + component.Length));
            string file = Path.Combine(AppContext.BaseDirectory, path);
            return File.Exists(file) ? File.OpenRead(file) : null;
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        internal ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }
        public bool Handled { get; set; }
    }

    public class DependencyProperty
    {
        internal DependencyProperty(Type propertyType)
        {
            PropertyType = propertyType;
        }

        internal Type PropertyType { get; private set; }
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// Any value is stored, whatever PropertyType says; Silverlight throws for a value of the
        /// wrong type.
        /// </summary>
        public void SetValue(DependencyProperty dp, object value)
        {
            values[dp] = value;
        }

        /// <summary>
        /// An unset property gives null here, even where PropertyType is int, double or bool;
        /// Silverlight gives the property's default value, such as 0 or false.
        /// </summary>
        internal object GetValue(DependencyProperty dp)
        {
            object value;
            values.TryGetValue(dp, out value);
            return value;
        }
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }
        public Projection Projection { get; set; }
        public Transform RenderTransform { get; set; }
        public event MouseButtonEventHandler MouseLeftButtonUp;

        internal virtual IEnumerable<UIElement> VisualChildren
        {
            get { return new UIElement[0]; }
        }

        /// <summary>What the screen shows of this element beside its type and name, or null.</summary>
        internal virtual string Shows()
        {
            var transform = RenderTransform as CompositeTransform;
            return transform == null ? null : "TranslateY " + transform.TranslateY;
        }

        internal virtual void Tap()
        {
            if (MouseLeftButtonUp != null)
                MouseLeftButtonUp(this, new MouseButtonEventArgs());
        }
    }

    public class FrameworkElement : UIElement
    {
        public FrameworkElement()
        {
            Resources = new Dictionary<object, object>();
        }

        public string Name { get; set; }
        public Thickness Margin { get; set; }
        /// <summary>
        /// Width and Height default to 0 in this stub; in Silverlight they default to NaN, which
        /// means the size is automatic.
        /// </summary>
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        public Dictionary<object, object> Resources { get; private set; }

        /// <summary>The x:Names of the .xaml loaded onto this element, if any.</summary>
        internal Dictionary<string, object> NameScope;

        /// <summary>
        /// The names of this element's .xaml, then the elements named below it, stopping at any
        /// element that has a .xaml of its own.
        /// </summary>
        public object FindName(string name)
        {
            object found;
            if (NameScope != null && NameScope.TryGetValue(name, out found))
                return found;
            foreach (FrameworkElement child in VisualChildren)
            {
                if (child.NameScope != null)
                    continue;
                if (child.Name == name)
                    return child;
                found = child.FindName(name);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public enum Visibility { Visible, Collapsed }
    /// <summary>
    /// With no Stretch member, alignments default to Left and Top here, where Silverlight's default
    /// for both is Stretch.
    /// </summary>
    public enum HorizontalAlignment { Left, Center, Right }
    public enum VerticalAlignment { Top, Bottom }
    public enum TextWrapping { Wrap }
    public enum TextAlignment { Center }

    public struct Thickness
    {
        /// <summary>
        /// The four sides are kept but not exposed; Silverlight's Thickness has public Left, Top,
        /// Right and Bottom properties.
        /// </summary>
        private readonly double left, top, right, bottom;

        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }
    }

    public enum MessageBoxButton { OKCancel }
    public enum MessageBoxResult { OK, Cancel }

    /// <summary>Shows its text on the phone's output; a question reads its answer from the input.</summary>
    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            PhoneHost.Output.WriteLine(messageBoxText);
            return MessageBoxResult.OK;
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            PhoneHost.Output.WriteLine(caption);
            PhoneHost.Output.WriteLine(messageBoxText);
            PhoneHost.Output.WriteLine("(ok or cancel)");
            return PhoneHost.Input.ReadLine() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Input
{
    public class MouseButtonEventArgs : RoutedEventArgs
    {
    }

    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
    }

    public class NavigationFailedEventArgs : EventArgs
    {
        internal NavigationFailedEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        internal StreamResourceInfo(Stream stream)
        {
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Threading
{
    /// <summary>Runs on the phone's one dispatcher clock, which PhoneHost moves on.</summary>
    public class DispatcherTimer
    {
        public TimeSpan Interval { get; set; }
        public event EventHandler Tick;

        public void Start()
        {
            PhoneHost.Schedule(this, Interval, Fire);
        }

        public void Stop()
        {
            PhoneHost.Cancel(this);
        }

        private void Fire()
        {
            Start();
            if (Tick != null)
                Tick(this, EventArgs.Empty);
        }
    }
}

namespace System.Windows.Ink
{
    // HappyTap's files import this namespace and use none of its types.
    internal static class Placeholder
    {
    }
}
