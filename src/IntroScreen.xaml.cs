/*
 * Shows the intro screen. Pressing btnOkay plays a click and starts the FadeOut storyboard. When
 * the fade ends, the control replaces its own Content with a new MainGame.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.IO.IsolatedStorage;
using Microsoft.Phone.Controls;
using System.Windows.Resources;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.Windows.Threading;

namespace HappyTap
{
    public partial class IntroScreen : UserControl
    {
        public IntroScreen()
        {
            InitializeComponent();
            
            // Subscribe to the storyboard's Completed event
            this.FadeOut.Completed += new EventHandler(FadeOut_Completed);

            // clickSound stays null if the WAV cannot be loaded, and btnOkay_Click guards Play for
            // that case.
            App.LoadSound("Sounds/click.wav", out clickSound);
            App.Disp();
        }
        SoundEffect clickSound;

        private void FadeOut_Completed(object sender, EventArgs e)
        {
            // Swapping Content here rather than in the click handler lets the fade finish before
            // the game appears.
            this.Content = new MainGame();
        }

        private void btnOkay_Click(object sender, RoutedEventArgs e)
        {
            FadeOut.Begin();
            try
            {
                clickSound.Play();
            }
            catch (NullReferenceException Ex)
            {
                MessageBox.Show("Can't play, clickSound is null.");
            }
        }
    }
}
