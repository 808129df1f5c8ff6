namespace WelleNex.Common.SplashScreen
{
    /// <summary>
    /// Der Startbildschirm: zeigt die Meldungen des MessageListener mit ihrem Fortschritt.
    /// </summary>
    public partial class SplashScreen
    {
        public SplashScreen()
        {
            InitializeComponent();
        }
    }
}
