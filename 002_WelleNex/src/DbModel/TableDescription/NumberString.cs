using System;

namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Eine Nummer aus einem Nummernkreis (Betreff, Kunden-, Artikelnummer …), gespeichert als Text.
    /// </summary>
    [Serializable]
    public class NumberString
    {
        public NumberString(string value)
        {
            Value = value;
        }

        public string Value { get; set; }

        public override string ToString()
        {
            return Value;
        }
    }
}
