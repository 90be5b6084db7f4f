// Stand-in for the Windows Phone (Silverlight) runtime: only the members that CountIT calls.
using System.Collections.Generic;
using System.IO;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Threading;
using Microsoft.Phone.Controls;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;
        public FrameworkElement RootVisual { get; set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public Dictionary<object, object> Resources { get; } = new Dictionary<object, object>();
        public List<object> ApplicationLifetimeObjects { get; } = new List<object>();

        public Application()
        {
            Current = this;
        }

        public static void LoadComponent(object component, Uri resourceLocator) => Xaml.Load(component, resourceLocator);

        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            return new StreamResourceInfo { Stream = File.OpenRead(Path.Combine(AppContext.BaseDirectory, uriResource.OriginalString)) };
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs { }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();
        public event RoutedEventHandler Loaded;
        public event RoutedEventHandler Unloaded;
        public Dispatcher Dispatcher { get; } = new Dispatcher();

        public object FindName(string name) => Names.GetValueOrDefault(name);

        internal void Load(bool loaded) => (loaded ? Loaded : Unloaded)?.Invoke(this, new RoutedEventArgs());
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs { }

    public enum MessageBoxButton
    {
        OK
    }

    public enum MessageBoxResult
    {
        OK, Cancel
    }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("[" + caption + "] " + messageBoxText);
            // The user's answer is the next input line: "ok" gives OK, and anything else, or end
            // of input, gives Cancel.
            return Console.ReadLine()?.Trim() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public Stream Stream { get; init; }
    }
}

namespace System.Windows.Markup
{
    public class ContentPropertyAttribute : Attribute
    {
        public ContentPropertyAttribute(string name) => Name = name;

        public string Name { get; }
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private static readonly Queue<Action> queue = new Queue<Action>();

        /// <summary>
        /// One static queue serves every Dispatcher, and queued actions run only when Run is
        /// called, not on their own as on the phone.
        /// </summary>
        public void BeginInvoke(Action a) => queue.Enqueue(a);

        internal static void Run()
        {
            while (queue.Count > 0)
            {
                queue.Dequeue()();
            }
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        internal PhoneApplicationFrame Frame;
        internal Uri Source;

        public void Navigate(Uri source) => Frame.Navigate(source);
    }

    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs
    {
        public Uri Uri { get; init; }
    }
}
