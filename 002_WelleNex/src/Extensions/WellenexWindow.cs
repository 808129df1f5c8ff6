namespace WelleNex.Extensions
{
    using System;
    using System.ComponentModel;
    using System.Windows;

    public class WellenexWindow : Window
    {
        #region Constructors and Destructors

        public WellenexWindow()
        {
            Closing += WellenexWindow_Closing;

            //Scheint für Kbo3 immer wieder kurz auf Hidden gesetzt zu werden
            //, selbst wenn auf Visible, das führt dann zum darunterliegenden KB2, ist umständlich zu machen!
            IsVisibleChanged += WellenexWindow_VisibleChanged;
        }

        #endregion

        #region Methods

        public void WellenexWindow_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            Visibility = Visibility.Hidden;
        }

        private static void WellenexWindow_VisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (CommonCode.IsKbo3)
            {
                ((WellenexWindow)sender).Topmost = true;
            }
        }

        public void ShowWindow()
        {
            // ShowDialog kehrt erst zurück, wenn das Fenster versteckt ist; Activate läuft daher
            // über den Dispatcher, sobald das Fenster gezeigt ist.
            this.Dispatcher.BeginInvoke(new Action(() => this.Activate()));
            this.ShowDialog();
        }

        #endregion
    }
}
