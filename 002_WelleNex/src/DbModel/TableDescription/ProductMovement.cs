/*
 * One stock movement row: the product, ID fields for the invoice, delivery note, credit note or
 * order behind it, and the quantity moved.
 */
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Lagerbewegung eines Artikels durch ein Dokument (Incoming: Zugang).
    /// </summary>
    [Serializable]
    public class ProductMovement : Tabelleneintrag
    {
        /// <summary>
        /// Product.ProductMovements picks a product's movements by matching this field against the
        /// product's ID.
        /// </summary>
        public int ID_Product { get; set; }

        public int ID_DokumentRechnung { get; set; }

        public int ID_DokumentLieferschein { get; set; }

        public int ID_DokumentGutschrift { get; set; }

        public int ID_DokumentBestellung { get; set; }

        public bool Incoming { get; set; }

        public decimal Quantity { get; set; }
    }
}
