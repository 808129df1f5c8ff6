namespace WelleNex
{
    /// <summary>
    /// Programmversionen, aus denen Daten übernommen werden. Der Zahlenwert ist die Jahreszahl
    /// (Kb08 = 8 … Kb14 = 14), denn die Datenübernahme vergleicht die Versionen über ihn.
    /// </summary>
    public enum KbVersion
    {
        Kb3 = 3,
        Kb4 = 4,
        Kb08 = 8,
        Kb09 = 9,
        Kb10 = 10,
        Kb11 = 11,
        Kb12 = 12,
        Kb13 = 13,
        Kb14 = 14,

        /// <summary>
        /// Ein von Hand gewählter Ordner; er gilt als Installation ab 2015.
        /// </summary>
        AndererMandant = 15
    }
}
