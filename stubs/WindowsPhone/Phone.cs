// Stand-in for the Windows Phone SDK's phone classes, devices and settings store: only the members that CountIT calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation
    {
        Portrait = 1, Landscape = 2, PortraitOrLandscape = 3
    }

    public enum PageOrientation
    {
        Portrait = 1, LandscapeLeft = 18, LandscapeRight = 34
    }

    public class OrientationChangedEventArgs : EventArgs
    {
        public PageOrientation Orientation { get; init; }
    }

    public class PhoneApplicationPage : UserControl
    {
        public ApplicationBar ApplicationBar { get; set; }
        public NavigationService NavigationService { get; internal set; }
        public SupportedPageOrientation SupportedOrientations { get; set; } = SupportedPageOrientation.Portrait;
        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e) { }

        protected virtual void OnOrientationChanged(OrientationChangedEventArgs e) { }

        internal void Rotate(PageOrientation orientation)
        {
            // Landscape orientations carry the Landscape bit (LandscapeLeft 18 & 2 = 2), so a
            // Portrait-only page ignores rotation; only the event fires and OnOrientationChanged
            // is not called, unlike the phone.
            if (((int)orientation & (int)SupportedOrientations) != 0)
            {
                OrientationChanged?.Invoke(this, new OrientationChangedEventArgs { Orientation = orientation });
            }
        }
    }

    public class PhoneApplicationFrame : FrameworkElement
    {
        internal readonly List<PhoneApplicationPage> Pages = new List<PhoneApplicationPage>();
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        internal PhoneApplicationPage Page => Pages[^1];

        internal void Navigate(Uri uri)
        {
            var page = Create(uri);
            if (page != null)
            {
                if (Pages.Count > 0)
                {
                    Leave();
                }
                Pages.Add(page);
                Show();
            }
        }

        /// <summary>
        /// There is no CanGoBack check here, whereas the phone's frame throws when there is no page
        /// to go back to.
        /// </summary>
        internal void GoBack()
        {
            Leave();
            Pages.RemoveAt(Pages.Count - 1);
            Show();
        }

        internal void Resume()
        {
            Pages[^1] = Create(Page.NavigationService.Source);
            Show();
        }

        internal void Leave()
        {
            Page.OnNavigatedFrom(new NavigationEventArgs());
            Page.Load(false);
        }

        private void Show()
        {
            Page.OnNavigatedTo(new NavigationEventArgs());
            Page.Load(true);
            Navigated?.Invoke(this, new NavigationEventArgs());
        }

        private PhoneApplicationPage Create(Uri uri)
        {
            var assembly = Application.Current.GetType().Assembly;
            var root = Xaml.Read(assembly, uri.OriginalString.TrimStart('/'));
            if (root == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs { Uri = uri });
                return null;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType((string)root.Attribute(Xaml.X + "Class")));
            page.NavigationService = new NavigationService { Frame = this, Source = uri };
            return page;
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode
    {
        Enabled, Disabled
    }

    public class LaunchingEventArgs : EventArgs { }

    public class ActivatedEventArgs : EventArgs { }

    public class DeactivatedEventArgs : EventArgs { }

    public class ClosingEventArgs : EventArgs { }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public Dictionary<string, object> State { get; } = new Dictionary<string, object>();
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        internal void Launch() => Launching?.Invoke(this, new LaunchingEventArgs());

        internal void Activate() => Activated?.Invoke(this, new ActivatedEventArgs());

        internal void Deactivate() => Deactivated?.Invoke(this, new DeactivatedEventArgs());

        internal void Close() => Closing?.Invoke(this, new ClosingEventArgs());
    }

    public class ApplicationBar
    {
        public List<object> Buttons { get; } = new List<object>();
        public List<object> MenuItems { get; } = new List<object>();
    }

    public class ApplicationBarMenuItem
    {
        public string Text { get; set; }
        public event EventHandler Click;

        internal void Tap() => Click?.Invoke(this, EventArgs.Empty);
    }

    // The real icon button is a class of its own; here it is a menu item that sits on the bar.
    public class ApplicationBarIconButton : ApplicationBarMenuItem { }
}

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask { }
}

namespace Microsoft.Devices
{
    public enum CameraType
    {
        Primary, FrontFacing
    }

    public static class Camera
    {
        /// <summary>
        /// Every camera type is reported as supported, whatever the machine, whereas the phone
        /// answers by its hardware.
        /// </summary>
        public static bool IsCameraTypeSupported(CameraType type) => true;
    }

    public class PhotoCamera : IDisposable
    {
        internal bool Closed;

        public PhotoCamera(CameraType type)
        {
            CameraType = type;
        }

        public CameraType CameraType { get; }

        public void Dispose() => Closed = true;
    }

    public class VibrateController
    {
        public static VibrateController Default { get; } = new VibrateController();

        public void Start(TimeSpan duration) => Console.WriteLine("vibrate " + duration.TotalMilliseconds + " ms");
    }
}

namespace Microsoft.Devices.Sensors
{
    public enum SensorState
    {
        NotSupported, Ready, Disabled
    }

    public struct AccelerometerReading
    {
        public Vector3 Acceleration { get; init; }
    }

    public class SensorReadingEventArgs<T> : EventArgs
    {
        public T SensorReading { get; init; }
    }

    public class Accelerometer : IDisposable
    {
        private static readonly List<Accelerometer> started = new List<Accelerometer>();
        public SensorState State { get; private set; } = SensorState.Disabled;
        public event EventHandler<SensorReadingEventArgs<AccelerometerReading>> CurrentValueChanged;

        public void Start()
        {
            State = SensorState.Ready;
            started.Add(this);
        }

        public void Stop()
        {
            State = SensorState.Disabled;
            started.Remove(this);
        }

        public void Dispose() => Stop();

        /// <summary>
        /// Readings arrive only when the simulator or a test calls Read, and go to every started
        /// sensor at once, whereas a phone's accelerometer reports on its own at a steady rate.
        /// </summary>
        internal static void Read(Vector3 acceleration)
        {
            foreach (var sensor in started.ToArray())
            {
                sensor.CurrentValueChanged?.Invoke(sensor, new SensorReadingEventArgs<AccelerometerReading> { SensorReading = new AccelerometerReading { Acceleration = acceleration } });
            }
        }
    }
}

namespace System.IO.IsolatedStorage
{
    public class IsolatedStorageSettings
    {
        private static IsolatedStorageSettings applicationSettings;
        private static readonly IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
        private Dictionary<string, object> values = new Dictionary<string, object>();

        public static IsolatedStorageSettings ApplicationSettings => applicationSettings ??= Load();

        public object this[string key]
        {
            // After a reload, values come back as JsonElement, so this indexer returns them in
            // that form where the phone returns the stored object; only TryGetValue converts them.
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            var found = values.TryGetValue(key, out var stored);
            value = !found ? default : stored is JsonElement json ? json.Deserialize<T>() : (T)stored;
            return found;
        }

        internal void Save()
        {
            using var file = store.CreateFile("settings");
            JsonSerializer.Serialize(file, values);
        }

        private static IsolatedStorageSettings Load()
        {
            var settings = new IsolatedStorageSettings();
            if (store.FileExists("settings"))
            {
                using var file = store.OpenFile("settings", FileMode.Open);
                settings.values = JsonSerializer.Deserialize<Dictionary<string, object>>(file);
            }
            return settings;
        }
    }
}
