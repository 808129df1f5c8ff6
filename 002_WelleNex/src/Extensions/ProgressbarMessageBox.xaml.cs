/*
 * Window that shows progress for one or more WorkerDescription items through a
 * ProgressbarMessageBoxViewModel. It starts the work once the window has loaded and closes when
 * the view model asks.
 */
using WelleNex.Common;
using System.Collections.Generic;
using System.Windows;

namespace WelleNex.Extensions
{
    /// <summary>
    /// Interaction logic for ProgressbarMessageBox.xaml
    /// </summary>
    public partial class ProgressbarMessageBox : Window
    {
        public ProgressbarMessageBox(WorkerDescription workDescription)
            : this(new List<WorkerDescription>() { workDescription })
        {
        }

        public ProgressbarMessageBox(IEnumerable<WorkerDescription> workDescriptions)
        {
            var viewModel = new ProgressbarMessageBoxViewModel(workDescriptions);

            viewModel.RequestClose += (sender, args) => Close();

            // DataContext is set before InitializeComponent so that XAML bindings find the view
            // model from the start.
            DataContext = viewModel;

            InitializeComponent();
        }

        private void ProgressbarMessageBox_OnLoaded(object sender, RoutedEventArgs e)
        {
            ((ProgressbarMessageBoxViewModel) DataContext).Start();
        }
    }
}
