/*
 * Starts the screen chain by setting its Content to a new IntroScreen, which later replaces its
 * own Content with MainGame.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace HappyTap
{
    public partial class SwitchingPage : UserControl
    {
        public SwitchingPage()
        {
            InitializeComponent();
            this.Content = new IntroScreen();
        }
    }
}
