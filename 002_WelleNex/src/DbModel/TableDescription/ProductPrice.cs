/*
 * Customers and Distributors search the StaticTables collections for ID_Customer or ID_Distributor
 * on every read, and Clone copies all fields into a new object.
 */
using System;
using System.Linq;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein besonderer Preis eines Artikels für einen Kunden oder einen Lieferanten.
    /// </summary>
    [Serializable]
    public class ProductPrice : Tabelleneintrag
    {
        public int ID_Product { get; set; }

        public int ID_Customer { get; set; }

        public int ID_Distributor { get; set; }

        public decimal Preis { get; set; }

        public Customer Customers
        {
            // Null when no loaded customer has this ID.
            get { return StaticTables.Customers.Collection.FirstOrDefault(kunde => kunde.ID == ID_Customer); }
        }

        public Distributor Distributors
        {
            get { return StaticTables.Distributors.Collection.FirstOrDefault(lieferant => lieferant.ID == ID_Distributor); }
        }

        public object Clone()
        {
            // Shallow copy: the copy keeps the same PropertyChanged handlers as the original.
            return MemberwiseClone();
        }
    }
}
