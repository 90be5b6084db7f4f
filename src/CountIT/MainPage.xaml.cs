/*
 * Main counting page. Taps on the LCD button and shakes detected by the accelerometer both
 * increment a counter shown on an LCD panel, with a sound or a vibration as feedback. Settings are
 * reread on each arrival at the page, and the count and spy flag are kept in the phone's
 * application state across navigation. Spy mode shows the camera preview through a video brush.
 */
using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media;
using System.Collections.Generic;
using System.Windows.Shapes;
using Microsoft.Xna.Framework.Audio;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using System.Windows.Navigation;
using Microsoft.Phone.Tasks;
using Microsoft.Devices;
using ShakeShakeShake;

namespace CountIT
{
    public partial class MainPage : PhoneApplicationPage
    {
        AccelerometerSensorShakeDetector shakeSensor;
        /// <summary>
        /// Cached copy of Settings.Sound, refreshed in OnNavigatedTo, so a change made on the
        /// settings page takes effect on return.
        /// </summary>
        Boolean IsSoundEnabled;
        PhotoCamera cam;
        EllipseGeometry ellipsisgeo;
        Dictionary<double, Path> Bubble = new Dictionary<double, Path>();
        /// <summary>
        /// Current count, kept between 0 and 999999 by IncrementeConteggio.
        /// </summary>
        int _click;
        // Costruttore
        public MainPage()
        {
            InitializeComponent();
            //Impostazione della label dei bottoni;
            (ApplicationBar.Buttons[0] as ApplicationBarIconButton).Text = AppResources.mainPageDeleteButton;
            (ApplicationBar.Buttons[1] as ApplicationBarIconButton).Text = AppResources.mainPageImpostazioniButton;
            (ApplicationBar.MenuItems[0] as ApplicationBarMenuItem).Text = AppResources.mainPageMnuHelp;
            // XNA audio in a Silverlight app needs the framework dispatcher pumped before sounds
            // are loaded or played, and the Rendering handler keeps pumping it afterwards.
            FrameworkDispatcher.Update();
            AudioManager.LoadSounds();

            shakeSensor = new AccelerometerSensorShakeDetector();
            // The shake handler is attached and the sensor started only while the page is loaded,
            // and Unloaded undoes both, so shakes are not counted while another page is shown.
            Loaded += new RoutedEventHandler((object sender, RoutedEventArgs args) =>
            {
                shakeSensor.ShakeDetected += new EventHandler(shakeSensor_ShakeDetected);
                shakeSensor.Start();
            });
            Unloaded += new RoutedEventHandler((object sender, RoutedEventArgs args) =>
            {
                shakeSensor.ShakeDetected -= new EventHandler(shakeSensor_ShakeDetected);
                shakeSensor.Stop();
            });
            CompositionTarget.Rendering += new EventHandler(CompositionTarget_Rendering);
            FrameworkDispatcher.Update();
        }

        private void chkSpyMode_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecked also runs when OnNavigatedFrom clears the box, so leaving the page stores
            // false in Settings.Spy and releases the camera.
            Settings.Spy.Value = chkSpyMode.IsChecked.Value;
            DeActivateCamera(cam);
        }

        private void chkSpyMode_Checked(object sender, RoutedEventArgs e)
        {
            Settings.Spy.Value = chkSpyMode.IsChecked.Value;
            ActivateCamera();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);
            // The threshold and the sound flag are reread on every arrival, which picks up changes
            // made on the settings page.
            shakeSensor.ShakeThreshold = Settings.Treshold.Value;
            IsSoundEnabled = Settings.Sound.Value;
            // The count survives navigation and app deactivation through the service's State
            // dictionary, which OnNavigatedFrom writes.
            if (PhoneApplicationService.Current.State.ContainsKey("count"))
            {
                _click = (int)PhoneApplicationService.Current.State["count"];
                UpdateDisplay();
            }
            if (PhoneApplicationService.Current.State.ContainsKey("spy"))
            {
                // Restoring a true value raises Checked, which reactivates the camera that leaving
                // the page released.
                chkSpyMode.IsChecked = (bool)PhoneApplicationService.Current.State["spy"];
            }
        }

        private void ActivateCamera()
        {
            if (Microsoft.Devices.Camera.IsCameraTypeSupported(CameraType.Primary) ||
               Microsoft.Devices.Camera.IsCameraTypeSupported(CameraType.FrontFacing))
            {
                // Check to see if the camera is available on the phone.

                // Initialize the default camera.
                if (Microsoft.Devices.Camera.IsCameraTypeSupported(CameraType.FrontFacing))
                {
                    cam = new Microsoft.Devices.PhotoCamera(CameraType.FrontFacing);
                }
                else
                {
                    cam = new Microsoft.Devices.PhotoCamera(CameraType.Primary);
                }

                // The preview is turned 90 degrees about the brush centre (0.5, 0.5 in relative
                // coordinates), so it rotates in place rather than shifting.
                int trasformRotation = 90;

                vdBrush.RelativeTransform =
                    new CompositeTransform() { CenterX = 0.5, CenterY = 0.5, Rotation = trasformRotation };
                vdBrush.SetSource(cam);
            }
        }

        private void DeActivateCamera(Microsoft.Devices.PhotoCamera camera)
        {
            if (camera != null)
            {
                camera.Dispose();
            }

        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // State is saved before the box is cleared, so the stored spy flag is the user's
            // choice and not the forced false.
            PhoneApplicationService.Current.State["count"] = _click;
            PhoneApplicationService.Current.State["spy"] = chkSpyMode.IsChecked;
            // Clearing the box fires chkSpyMode_Unchecked, which disposes the camera while the
            // page is not visible.
            chkSpyMode.IsChecked = false;
        }

        void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            // Pumps the XNA dispatcher on every rendered frame so that SoundEffect playback keeps
            // working.
            FrameworkDispatcher.Update();
        }

        #region metodi di business
        private void shakeSensor_ShakeDetected(object sender, EventArgs e)
        {
            // Shake events come from the sensor's thread, and BeginInvoke moves the increment onto
            // the UI thread, where the display and message boxes may be touched.
            Dispatcher.BeginInvoke(() =>
            {
                IncrementeConteggio();
            });
        }

        public void UpdateDisplay()
        {
            lCDPanel1.Counter = _click;
        }
        #endregion
        #region metodi di Gestione Bottoni dell'appBar
        private void btnAppBarDelete(object sender, EventArgs e)
        {
            MessageBoxResult conf = MessageBox.Show(AppResources.messCancellazione, AppResources.labelAttenzione, MessageBoxButton.OK);
            if (conf == MessageBoxResult.OK)
            {
                AnnullaConteggio();
            }
        }

        #endregion
        #region metodi di gestione conteggi
        public void AnnullaConteggio()
        {
            _click = 0;
            GiveFeedback("delete");
            UpdateDisplay();
        }

        public void IncrementeConteggio()
        {
            // The limit keeps the count at six digits, at most 999999. Past it the user gets a
            // message and the value stays unchanged.
            if (_click < 999999)
            {
                _click += 1;
                if (Settings.EvidenziaMultipli.Value)
                {
                    // Checking that Multipli is above zero guards the modulo, which would throw on
                    // zero. For example, with Multipli 10, reaching 10 or 20 plays cimbal while 11
                    // plays click.
                    if (Settings.Multipli.Value > 0 && _click % Settings.Multipli.Value == 0)
                    {
                        GiveFeedback("cimbal");
                    }
                    else
                    {
                        GiveFeedback("click");
                    }
                }
                else
                {
                    GiveFeedback("click");
                }
                UpdateDisplay();
            }
            else
            {
                MessageBox.Show(AppResources.messFullCounter, AppResources.labelAttenzione, MessageBoxButton.OK);
            }
        }
        #endregion
        #region metodi di gestioneBottoni Secondari
        private void btnAppBarSave(object sender, EventArgs e)
        {

        }

        private void btnAppBarSettings(object sender, EventArgs e)
        {
            //Proseguo la navigazione alla pagina delle impostazioni
            NavigationService.Navigate(new Uri("/SettingsPage.xaml", UriKind.Relative));
        }

        private void GiveFeedback(String soundName)
        {
            // Feedback is the sound when sound is enabled and a 100 ms vibration otherwise, so
            // each increment or reset is signalled one way or the other.
            if (IsSoundEnabled)
            {
                AudioManager.PlaySound(soundName);
            }
            else
            {
                VibrateController c = VibrateController.Default;
                c.Start(TimeSpan.FromMilliseconds(100));
            }
        }
        #endregion

        private void btnLcd_Click(object sender, RoutedEventArgs e)
        {
            IncrementeConteggio();
        }

        private void ApplicationBarMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void Help_Click(object sender, EventArgs e)
        {
            NavigationService.Navigate(new Uri("/Help.xaml", UriKind.Relative));
        }

        private void PhoneApplicationPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            base.OnOrientationChanged(e);
            int trasformRotation;
            if (cam != null)
            {
                // Only LandscapeRight gets a half turn, with the sign flipped for the front
                // camera. Every other orientation resets the preview to no rotation, which
                // replaces the 90 degrees set in ActivateCamera.
                trasformRotation = 180;
                if (cam.CameraType == CameraType.FrontFacing)
                {
                    trasformRotation = -180;
                }

                if (e.Orientation == PageOrientation.LandscapeRight)
                {
                    vdBrush.RelativeTransform =
                        new CompositeTransform() { CenterX = 0.5, CenterY = 0.5, Rotation = trasformRotation };
                }
                else
                {
                    vdBrush.RelativeTransform =
                        new CompositeTransform() { CenterX = 0.5, CenterY = 0.5, Rotation = 0 };
                }
            }
        }
    }
}
