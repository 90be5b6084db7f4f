using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace CountIT
{
    public partial class App : Application
    {
        public PhoneApplicationFrame RootFrame { get; private set; }

        public App()
        {
            // Subscribed before InitializeComponent, so an exception thrown while the XAML
            // resources are parsed still reaches the handler.
            UnhandledException += Application_UnhandledException;

            InitializeComponent();

            // Only builds the frame. It becomes the root visual on its first Navigated event, so
            // the splash screen stays up until the first page has rendered.
            InitializePhoneApplication();

            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;

                // Disabling idle detection stops the screen from locking during a debug session.
                // It only applies while a debugger is attached.
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        /// <summary>
        /// Breaks into the debugger on a failed navigation and does nothing otherwise. The failure
        /// is not marked handled here.
        /// </summary>
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private bool phoneApplicationInitialized = false;

        // Non modifier questo codice.
        // Aggiungere il codice di inizializzazione della pagina a InitializeComponent.
        private void InitializePhoneApplication()
        {
            // Guard so a repeated call cannot create a second frame or subscribe the handlers
            // twice.
            if (phoneApplicationInitialized)
                return;

            // Creare il frame ma non impostarlo come RootVisual. In questo modo, sarà possibile conservare la schermata di avvio attiva fino a quando
            // l'applicazione non sarà pronta ad eseguire il rendering.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Gestire le difformità relative alla navigazione
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            phoneApplicationInitialized = true;
        }

        // Non modifier questo codice.
        // Aggiungere il codice di inizializzazione della pagina a InitializeComponent.
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Impostare il visual root per consentire all'applicazione di essere visualizzata
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Rimuovere il gestore in quanto non più necessario
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
