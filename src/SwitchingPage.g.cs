// Generated from SwitchingPage.xaml, as the phone's build generates it.

namespace HappyTap
{
    public partial class SwitchingPage : System.Windows.Controls.UserControl
    {
        internal System.Windows.Controls.Grid LayoutRoot;

        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/HappyTap;component/SwitchingPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
        }
    }
}
