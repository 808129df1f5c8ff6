using System.Windows.Controls;
using WelleNex.DbModel;

namespace WelleNex.Extensions.DropDowns
{
    /// <summary>
    /// Die Auswahl eines Mitarbeiters; der gewählte Wert (SelectedValue) ist sein Name.
    /// </summary>
    public class EmployeesDropDown : ComboBox
    {
        public EmployeesDropDown()
        {
            ItemsSource = StaticTables.Employees.Collection;
            DisplayMemberPath = "Nachname";
            SelectedValuePath = "Nachname";
        }
    }
}
