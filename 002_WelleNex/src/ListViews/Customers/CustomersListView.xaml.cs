namespace WelleNex.ListViews.Customers
{
    /// <summary>
    /// Die Liste der Kunden; gefüllt von der ListHelperClass der Ansicht, die sie zeigt.
    /// </summary>
    public partial class CustomersListView
    {
        public CustomersListView()
        {
            InitializeComponent();
        }
    }
}
