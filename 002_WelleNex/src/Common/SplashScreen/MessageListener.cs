using System;
using System.ComponentModel;
using System.Windows.Threading;

namespace WelleNex.Common.SplashScreen
{
    /// <summary>
    /// Nimmt die Meldungen des Ladevorgangs entgegen und gibt sie an den Startbildschirm weiter.
    /// </summary>
    public class MessageListener : INotifyPropertyChanged
    {
        private static readonly MessageListener _instance = new MessageListener();

        private string _message;

        private int _prozent;

        private MessageListener()
        {
        }

        public static MessageListener Instance
        {
            get { return _instance; }
        }

        public string Message
        {
            get { return _message; }
            private set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        public int Prozent
        {
            get { return _prozent; }
            private set
            {
                _prozent = value;
                OnPropertyChanged("Prozent");
            }
        }

        /// <summary>
        /// Zeigt Text und Fortschritt an. Der Ladevorgang läuft im Oberflächen-Thread, daher wird
        /// der Dispatcher einmal abgearbeitet, damit der Startbildschirm sich neu zeichnet.
        /// </summary>
        public void ReceiveMessage(string message, int prozent)
        {
            Message = message;
            Prozent = prozent;

            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(delegate { }));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
