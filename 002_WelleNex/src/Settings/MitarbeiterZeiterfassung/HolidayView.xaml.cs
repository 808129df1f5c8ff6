/*
 * Keeps one shared view in Instance, which the static constructor creates; the public constructor
 * only builds the XAML controls.
 */
#region

using System.Windows;
using System.Windows.Controls;
using WelleNex.Extensions;

#endregion

namespace WelleNex.Settings.MitarbeiterZeiterfassung
{
    public partial class HolidayView
    {
        static HolidayView()
        {
            Instance = new HolidayView();
        }

        public HolidayView()
        {
            InitializeComponent();
        }

        public static HolidayView Instance { get; private set; }
    }
}
