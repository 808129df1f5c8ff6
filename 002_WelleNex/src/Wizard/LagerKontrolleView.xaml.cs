/*
 * Lists each stock movement with its product name, total stock, signed movement and stock
 * afterwards. The book button sets DialogResult to true, which closes a window opened with
 * ShowDialog.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WelleNex.DbModel;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Wizard
{
    /// <summary>
    /// Der Dialog der Lagerkontrolle: je Artikel Bestand, Bewegung und Bestand danach.
    /// </summary>
    public partial class LagerKontrolleView
    {
        public LagerKontrolleView(IEnumerable<ProductMovement> bewegungen)
        {
            InitializeComponent();
            // Built once as a list, so later stock changes do not show here.
            DataGridBewegungen.ItemsSource = bewegungen.Select(bewegung =>
            {
                var artikel = StaticTables.Products.Collection.FirstOrDefault(p => p.ID == bewegung.ID_Product);
                // Incoming adds and outgoing subtracts: stock 10 with 3 outgoing gives a movement
                // of -3 and 7 afterwards.
                var menge = bewegung.Incoming ? bewegung.Quantity : -bewegung.Quantity;
                // An unknown product counts as stock 0 with an empty name.
                var bestand = artikel == null ? 0 : artikel.StockTot;
                return new { Artikel = artikel == null ? "" : artikel.Name, Bestand = bestand, Bewegung = menge, Nachher = bestand + menge };
            }).ToList();
        }

        private void ButtonBuchen_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
