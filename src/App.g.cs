// Generated from App.xaml, as the phone's build generates it.

namespace HappyTap
{
    public partial class App : System.Windows.Application
    {
        public void InitializeComponent()
        {
            System.Windows.Application.LoadComponent(this, new System.Uri("/HappyTap;component/App.xaml", System.UriKind.Relative));
        }
    }
}
