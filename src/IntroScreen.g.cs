// Generated from IntroScreen.xaml, as the phone's build generates it.

namespace HappyTap
{
    public partial class IntroScreen : System.Windows.Controls.UserControl
    {
        internal System.Windows.Media.Animation.Storyboard FadeOut;
        internal System.Windows.Controls.Grid MainScreen;
        internal System.Windows.Controls.Button btnPlay;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/HappyTap;component/IntroScreen.xaml", System.UriKind.Relative));
            this.FadeOut = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FadeOut")));
            this.MainScreen = ((System.Windows.Controls.Grid)(this.FindName("MainScreen")));
            this.btnPlay = ((System.Windows.Controls.Button)(this.FindName("btnPlay")));
        }
    }
}
