using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using System.Windows.Threading;
using System.Windows.Resources;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Audio;


namespace HappyTap
{
    public partial class App : Application
    {
        /// <summary>
        /// Thrown only by Quit. Application_UnhandledException returns early for this type without
        /// marking it handled, so the runtime ends the process.
        /// </summary>
        private class QuitException : Exception { }

        /// <summary>
        /// Provides easy access to the root frame of the Phone Application.
        /// </summary>
        /// <returns>The root frame of the Phone Application.</returns>
        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Constructor for the Application object.
        /// </summary>
        public App()
        {
            // Global handler for uncaught exceptions. 
            UnhandledException += Application_UnhandledException;

            // Show graphics profiling information while debugging.
            if (Debugger.IsAttached)
            {
                // Display the current frame rate counters.
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
            }

            // Standard Silverlight initialization
            InitializeComponent();

            // Phone-specific initialization
            InitializePhoneApplication();
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                // A navigation has failed; break into the debugger
                Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            // Returning early only skips the debugger break for a deliberate quit; e.Handled stays
            // false either way, so the exception still closes the app.
            if (e.ExceptionObject is QuitException) return;
                       
                if (Debugger.IsAttached)
                {

                    // An unhandled exception has occurred; break into the debugger
                    Debugger.Break();
                }
            
        }

        /// <summary>
        /// To be used when the application is quit through some method other than
        /// the regular "Quit" on the operating system's menu.
        /// </summary>
        public static void Quit()
        {
            // Never returns; the exception travels up to Application_UnhandledException.
            throw new QuitException();
        }

        #region Phone application initialization

        // Avoid double-initialization
        private bool phoneApplicationInitialized = false;

        // Do not add any additional code to this method
        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;
           

            // Create the frame but don't set it as RootVisual yet; this allows the splash
            // screen to remain active until the application is ready to render.
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;

            // Ensure we don't initialize again
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        #endregion
        /// <summary>
        /// Sound stays null when the resource is missing: GetResourceStream then returns null, and
        /// reading resource.Stream throws the NullReferenceException caught below. Callers guard each Play
        /// call for that case. Other exceptions, such as an unreadable WAV, propagate.
        /// </summary>
        public static void LoadSound(string SoundFilePath, out SoundEffect Sound)
        {
            Sound = null;
            try
            {
                StreamResourceInfo resource = Application.GetResourceStream(new Uri(SoundFilePath, UriKind.Relative));
                using (resource.Stream)
                    Sound = SoundEffect.FromStream(resource.Stream);

            }
            catch (NullReferenceException e)
            {
                MessageBox.Show("Couldn't load sound " + SoundFilePath);
            }
        }

        /// <summary>
        /// XNA audio in a Silverlight app needs FrameworkDispatcher.Update called regularly, or
        /// SoundEffect.Play throws. This timer pumps it every 50 ms on the UI thread. Each call
        /// starts another such timer, and none is ever stopped.
        /// </summary>
        public static void Disp()
        {

                /// <summary>
                /// using "dispatchertimer" for the sound to play
                /// How to use killable sounds with XNA Framework in Windows Phone « msdn coding4fun
                /// http://code.msdn.microsoft.com/Killable-sounds-with-XNA-8c3d7030/view/SourceCode
                /// </summary>
                var myTimer = new DispatcherTimer();
            myTimer.Interval = TimeSpan.FromMilliseconds(50);
                myTimer.Tick += (o, arg) =>
                {
                    try
                    {
                        // Exceptions are swallowed so a failing update neither stops the timer nor
                        // reaches the unhandled-exception handler.
                        FrameworkDispatcher.Update();
                    }
                    catch
                    { }
                };
                // Start tells the dispatcher to start calling our anonymous method on the dispatcher thread
                myTimer.Start();

            
        }



    }
}
