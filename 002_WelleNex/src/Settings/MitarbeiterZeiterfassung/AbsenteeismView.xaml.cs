/*
 * Keeps one shared view in Instance, which the static constructor creates; the public constructor
 * only builds the XAML controls.
 */
#region

using System.Windows.Controls;
using WelleNex.Extensions;

#endregion

namespace WelleNex.Settings.MitarbeiterZeiterfassung
{
    public partial class AbsenteeismView
    {
        static AbsenteeismView()
        {
            Instance = new AbsenteeismView();
        }

        public AbsenteeismView()
        {
            InitializeComponent();
        }

        public static AbsenteeismView Instance { get; private set; }
    }
}
