using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace WelleNex
{
    /// <summary>
    /// Basis der View-Models: Änderungsmeldung und getrennte Initialisierung für den Designer und
    /// für das laufende Programm.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Ruft InitDesigner auf, wenn das View-Model im Designer lebt, sonst InitProduction.
        /// </summary>
        protected void Init()
        {
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject()))
                InitDesigner();
            else
                InitProduction();
        }

        protected abstract void InitDesigner();

        protected abstract void InitProduction();
    }
}
