using Ralbevel.Localization;
using System;
using System.Windows;
using System.Windows.Markup;

namespace SimplyGoodPictures
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region MUTEX
        /// <summary>
        /// Kept in a static field for the whole run; the named mutex is what tells a second start
        /// that an instance already exists.
        /// </summary>
        private static System.Threading.Mutex mutex = null;
        #endregion

        #region Main
        /// <summary>
        /// Control the execution of the program.
        /// </summary>
        /// <param name="args">Arguments passed to the program.</param>
        [STAThread]
        public static void Main(string[] args)
        {
            // handle exceptions of the AppDomain, so that the EMExceptionReporter will be initiated and the exception will be logged to the central error log.
            System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(Domain_UnhandledException);

            try
            {
                // ensure that only 1 instance of the program can run at the same time
                bool mutexCreated = false;

                // Passing true asks for initial ownership; mutexCreated is false when another
                // process already holds a mutex with this name.
                mutex = new System.Threading.Mutex(true, "SimplyGoodPictures", out mutexCreated);

                if (false == mutexCreated)
                {
                    // another instance is already running -> do not start a second one
                    return;
                }
                App app = new App();
                app.InitializeComponent();
                app.Run();
            }
            catch (Exception ex)
            {
                // Exceptions thrown from Run that reach here are reported and Main then returns.
                new Ralbevel.Exceptions.EMExceptionReporter(ex);
            }
        }
        #endregion

        #region App CTOR
        /// <summary>
        /// The main constructor.
        /// </summary>
        public App()
        {
            // This handler takes over from the one attached in Main, so a domain-wide exception
            // after construction is reported once.
            AppDomain.CurrentDomain.UnhandledException -= new UnhandledExceptionEventHandler(Domain_UnhandledException);
            AppDomain.CurrentDomain.UnhandledException += this.CurrentDomain_UnhandledException;

            this.DispatcherUnhandledException += this.App_DispatcherUnhandledException;

            // use the current culture as the language of all framework elements
            FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentCulture.IetfLanguageTag)));
        }
        #endregion

        #region App_DispatcherUnhandledException
        /// <summary>
        /// Handle all dispatcher exceptions not intercepted by try-catch blocks.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">An <see cref="System.Windows.Threading.DispatcherUnhandledExceptionEventArgs"/> instance containing the event data.</param>
        void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            new Ralbevel.Exceptions.EMExceptionReporter(e.Exception);

            // Marking the exception handled keeps the dispatcher running instead of ending the
            // application after the report.
            e.Handled = true;
        }
        #endregion

        #region CurrentDomain_UnhandledException
        /// <summary>
        /// Handle all global exceptions not intercepted by try-catch blocks.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Unhandled exceptions event arguments.</param>
        void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject may be a non-Exception object; only Exception instances are
            // reported.
            var ex = e.ExceptionObject as Exception;

            if (ex != null)
            {
                new Ralbevel.Exceptions.EMExceptionReporter(ex);
            }
        }

        /// <summary>
        /// Handle all global exceptions not intercepted by try-catch blocks.
        /// </summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Unhandled exceptions event arguments.</param>
        static void Domain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // A non-Exception object reaches the reporter as null.
            new Ralbevel.Exceptions.EMExceptionReporter(e.ExceptionObject as Exception);
        }
        #endregion
        
        #region App_Startup
        private void App_Startup(object sender, StartupEventArgs e)
        {
            SplashScreen sp = new SplashScreen(SimplyGoodPictures.Properties.Resources.SplashScreen);

            // With true the splash screen closes by itself once the application has loaded.
            sp.Show(true);

            MainWindow mainWindow = new MainWindow();

            // The view model must be set before Show so the first bindings resolve against it.
            mainWindow.DataContext = new ViewModel.MainViewModel();

            App.Current.MainWindow = mainWindow;

            try
            {
                App.Current.MainWindow.Show();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        #endregion
        
        #region OnStartup
        /// <summary>
        /// Invoked when Startup event occurs. This method raises the Startup event, unless only the help document is requested.
        /// </summary>
        /// <param name="e">Event arguments for Startup event.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // With no arguments the Startup event must still be raised, because App_Startup is
            // attached to it in App.xaml and opens the main window.
            if (0 == e.Args.Length)
            {
                base.OnStartup(e);
            }
            else if (true == e.Args[0].Equals("somekeyword"))
            {
                // no startup of the main window, since some arguments were passed to this program instance, that only require this program instance to act on these arguments
                Ralbevel.ApplicationUtils.AppHelper.Instance.CallHelp(null /* -> determined automatically */, "PDFDocHelp.pdf", false);

                Shutdown();
            }
            else
            {
                base.OnStartup(e);
            }
        }
        #endregion

        #region App_Exit
        private void App_Exit(object sender, ExitEventArgs e)
        {
           
        }
        #endregion

    }
}
