/*
 * Contact person of a carrier, linked by ID_Carrier, which Carrier uses to filter its contacts.
 */
using System;
using System.ComponentModel;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ansprechpartner eines Spediteurs.
    /// </summary>
    [Serializable]
    public class Ansprechpartner : Tabelleneintrag
    {
        [DisplayName("ID_Carrier")]
        public int ID_Carrier { get; set; }
    }
}
