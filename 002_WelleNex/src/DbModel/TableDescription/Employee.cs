/*
 * Employee record that adds only a surname to Tabelleneintrag.
 */
using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Ein Mitarbeiter.
    /// </summary>
    [Serializable]
    public class Employee : Tabelleneintrag
    {
        public string Nachname { get; set; }
    }
}
