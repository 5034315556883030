/*
 * Hosts the app's content page. It places a SwitchingPage inside SwitchingPanel and intercepts the
 * hardware Back key so the app asks before quitting.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows.Resources;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.Windows.Threading;


namespace HappyTap
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        public MainPage()
        {
            InitializeComponent();
                     
            //Register User Control when Frame is ready
            SwitchingPage SwitchingPanel_usercontrol = new SwitchingPage();
            SwitchingPanel.Children.Add(SwitchingPanel_usercontrol);

        
            BackKeyPress += new EventHandler<System.ComponentModel.CancelEventArgs>(MainPage_BackKeyPress);
          
        }

        /// <summary>
        /// Cancels the default Back navigation first, so choosing Cancel in the dialog leaves the
        /// game where it is.
        /// </summary>
        public void MainPage_BackKeyPress(Object o, System.ComponentModel.CancelEventArgs e)
        {
            // Cancel the Back Press Event
            e.Cancel = true;
            // Show a messagebox to confirm if the user wants to close the application.
            MessageBoxResult result = MessageBox.Show("\n\n\ndo you want to quit application?\n\n\n\n", "PAUSE", MessageBoxButton.OKCancel);
            if (result == MessageBoxResult.OK)
            {
                // App.Quit throws an exception that App's unhandled-exception handler returns from
                // without marking it handled, which ends the application.
                App.Quit();
            }

            
        }
    }
}
