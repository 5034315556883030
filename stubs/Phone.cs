// Stand-in for the phone: Microsoft.Phone's Controls and Shell as HappyTap uses them, and PhoneHost,
// the phone's own side: it launches the app, shows its screen as text, takes taps and the Back key,
// and keeps the one dispatcher clock that runs timers and storyboards.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone
{
    public static class PhoneHost
    {
        private class Due
        {
            public object Owner;
            public TimeSpan At;
            public long Order;
            public Action Action;
        }

        private static readonly List<Due> clock = new List<Due>();
        private static TimeSpan now;
        private static long scheduled;
        internal static PhoneApplicationFrame Frame;

        static PhoneHost()
        {
            Output = Console.Out;
            Input = Console.In;
        }

        /// <summary>Where message boxes show, and where a question's answer is read.</summary>
        public static TextWriter Output { get; set; }
        public static TextReader Input { get; set; }
        public static bool Closed { get; private set; }

        /// <summary>
        /// Starts a fresh phone: creates the app, raises Launching and navigates the app's frame to
        /// the page that the app's manifest names.
        /// </summary>
        public static Application Launch(Type application)
        {
            clock.Clear();
            Closed = false;
            Frame = null;
            var app = (Application)Activator.CreateInstance(application);
            foreach (PhoneApplicationService service in app.ApplicationLifetimeObjects.OfType<PhoneApplicationService>())
                Dispatch(service.RaiseLaunching);
            XElement task = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"))
                .Descendants().First(element => element.Name.LocalName == "DefaultTask");
            Frame.Navigate(new Uri("/" + task.Attribute("NavigationPage").Value, UriKind.Relative));
            return app;
        }

        /// <summary>The root visual, one visible element a line, indented by depth.</summary>
        public static string Screen()
        {
            var screen = new StringBuilder();
            Show(Application.Current.RootVisual, 0, screen);
            return screen.ToString();
        }

        private static void Show(UIElement element, int depth, StringBuilder screen)
        {
            if (element == null || element.Visibility != Visibility.Visible)
                return;
            screen.Append(' ', depth * 2).Append(element.GetType().Name);
            foreach (string part in new[] { ((FrameworkElement)element).Name, element.Shows() })
                if (part != null)
                    screen.Append(' ').Append(part);
            screen.AppendLine();
            foreach (UIElement child in element.VisualChildren)
                Show(child, depth + 1, screen);
        }

        /// <summary>
        /// Taps the first visible element of that name, unless a visible panel with a background,
        /// drawn after it or after one of its parents, covers it. False where nothing was tapped.
        /// </summary>
        public static bool Tap(string name)
        {
            List<UIElement> path = PathTo(Application.Current.RootVisual, name);
            if (Closed || path == null)
                return false;
            for (int i = 1; i < path.Count; i++)
            {
                var covers = path[i - 1].VisualChildren.SkipWhile(child => child != path[i]).Skip(1).OfType<Panel>();
                if (covers.Any(panel => panel.Visibility == Visibility.Visible && panel.Background != null))
                    return false;
            }
            Dispatch(path.Last().Tap);
            return true;
        }

        private static List<UIElement> PathTo(UIElement element, string name)
        {
            if (element == null || element.Visibility != Visibility.Visible)
                return null;
            if (((FrameworkElement)element).Name == name)
                return new List<UIElement> { element };
            foreach (UIElement child in element.VisualChildren)
            {
                List<UIElement> path = PathTo(child, name);
                if (path != null)
                {
                    path.Insert(0, element);
                    return path;
                }
            }
            return null;
        }

        /// <summary>
        /// Presses the Back key. Where the page does not cancel it, the app closes, as it does at its
        /// first page.
        /// </summary>
        public static void Back()
        {
            Dispatch(() =>
            {
                var args = new CancelEventArgs();
                ((PhoneApplicationPage)Frame.Content).RaiseBackKeyPress(args);
                if (!args.Cancel)
                {
                    foreach (PhoneApplicationService service in Application.Current.ApplicationLifetimeObjects.OfType<PhoneApplicationService>())
                        service.RaiseClosing();
                    Closed = true;
                }
            });
        }

        /// <summary>Moves the clock on, running each timer tick and storyboard end that falls due.</summary>
        public static void Advance(TimeSpan time)
        {
            TimeSpan end = now + time;
            while (!Closed)
            {
                Due next = clock.Where(due => due.At <= end).OrderBy(due => due.At).ThenBy(due => due.Order).FirstOrDefault();
                if (next == null)
                    break;
                clock.Remove(next);
                now = next.At;
                Dispatch(next.Action);
            }
            now = end;
        }

        internal static void Schedule(object owner, TimeSpan delay, Action action)
        {
            Cancel(owner);
            clock.Add(new Due { Owner = owner, At = now + delay, Order = scheduled++, Action = action });
        }

        internal static void Cancel(object owner)
        {
            clock.RemoveAll(due => due.Owner == owner);
        }

        /// <summary>
        /// Runs the app's code as the phone does: an exception that escapes it is raised as
        /// Application.UnhandledException, and ends the app where that leaves it unhandled.
        /// </summary>
        private static void Dispatch(Action action)
        {
            if (Closed)
                return;
            try
            {
                action();
            }
            catch (Exception exception)
            {
                if (!Application.Current.RaiseUnhandledException(exception))
                    Closed = true;
            }
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationFrame : ContentControl
    {
        public PhoneApplicationFrame()
        {
            PhoneHost.Frame = this;
        }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>Shows a new page of the class that the .xaml at that path names.</summary>
        public bool Navigate(Uri source)
        {
            try
            {
                Assembly app = Application.Current.GetType().Assembly;
                Stream xaml = app.GetManifestResourceStream(source.OriginalString.TrimStart('/'));
                if (xaml == null)
                    throw new ArgumentException("No page at " + source);
                Content = Activator.CreateInstance(app.GetType((string)XDocument.Load(xaml).Root.Attribute(System.Windows.Markup.XamlLoader.X + "Class"), true));
            }
            catch (Exception exception)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs(exception is TargetInvocationException ? exception.InnerException : exception));
                return false;
            }
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs());
            return true;
        }
    }

    public class PhoneApplicationPage : UserControl
    {
        public SupportedPageOrientation SupportedOrientations { get; set; }
        public PageOrientation Orientation { get; set; }
        public event EventHandler<CancelEventArgs> BackKeyPress;

        internal void RaiseBackKeyPress(CancelEventArgs e)
        {
            if (BackKeyPress != null)
                BackKeyPress(this, e);
        }
    }

    public enum SupportedPageOrientation { Portrait }
    public enum PageOrientation { Portrait }
}

namespace Microsoft.Phone.Shell
{
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void RaiseLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public static class SystemTray
    {
        public static readonly DependencyProperty IsVisibleProperty = new DependencyProperty(typeof(bool));
    }
}
