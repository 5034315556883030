// Generated from MainGame.xaml, as the phone's build generates it.

namespace HappyTap
{
    public partial class MainGame : System.Windows.Controls.UserControl
    {
        internal System.Windows.Media.Animation.Storyboard FadeOut;
        internal System.Windows.Media.Animation.Storyboard FadeIn;
        internal System.Windows.Media.Animation.Storyboard Flip1;
        internal System.Windows.Media.Animation.Storyboard Flip2;
        internal System.Windows.Media.Animation.Storyboard Flip3;
        internal System.Windows.Controls.Grid MainScreen;
        internal System.Windows.Shapes.Rectangle recHappiness;
        internal System.Windows.Media.CompositeTransform move;
        internal System.Windows.Controls.Grid SubGrid;
        internal System.Windows.Controls.TextBlock txtHighScore;
        internal System.Windows.Controls.TextBlock txtCountdown;
        internal System.Windows.Controls.TextBlock txtHappiness;
        internal System.Windows.Controls.Grid MainGrid;
        internal System.Windows.Controls.Canvas canvasCover;
        internal System.Windows.Controls.TextBlock txtResult;
        internal System.Windows.Controls.Button btnPlay;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/HappyTap;component/MainGame.xaml", System.UriKind.Relative));
            this.FadeOut = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FadeOut")));
            this.FadeIn = ((System.Windows.Media.Animation.Storyboard)(this.FindName("FadeIn")));
            this.Flip1 = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Flip1")));
            this.Flip2 = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Flip2")));
            this.Flip3 = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Flip3")));
            this.MainScreen = ((System.Windows.Controls.Grid)(this.FindName("MainScreen")));
            this.recHappiness = ((System.Windows.Shapes.Rectangle)(this.FindName("recHappiness")));
            this.move = ((System.Windows.Media.CompositeTransform)(this.FindName("move")));
            this.SubGrid = ((System.Windows.Controls.Grid)(this.FindName("SubGrid")));
            this.txtHighScore = ((System.Windows.Controls.TextBlock)(this.FindName("txtHighScore")));
            this.txtCountdown = ((System.Windows.Controls.TextBlock)(this.FindName("txtCountdown")));
            this.txtHappiness = ((System.Windows.Controls.TextBlock)(this.FindName("txtHappiness")));
            this.MainGrid = ((System.Windows.Controls.Grid)(this.FindName("MainGrid")));
            this.canvasCover = ((System.Windows.Controls.Canvas)(this.FindName("canvasCover")));
            this.txtResult = ((System.Windows.Controls.TextBlock)(this.FindName("txtResult")));
            this.btnPlay = ((System.Windows.Controls.Button)(this.FindName("btnPlay")));
        }
    }
}
