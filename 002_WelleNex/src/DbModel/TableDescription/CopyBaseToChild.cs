namespace WelleNex.DbModel.TableDescription
{
    /// <summary>
    /// Überträgt ein Dokument oder eine Position in eine andere Art (etwa einen Lieferschein in
    /// eine Rechnung).
    /// </summary>
    public static class CopyBaseToChild
    {
        /// <summary>
        /// Kopiert jede lesbare Eigenschaft der Quelle, die das Ziel unter gleichem Namen und Typ
        /// schreiben kann.
        /// </summary>
        public static void DoCopy(object quelle, object ziel)
        {
            foreach (var eigenschaft in quelle.GetType().GetProperties())
            {
                var zielEigenschaft = ziel.GetType().GetProperty(eigenschaft.Name);
                if (eigenschaft.CanRead && eigenschaft.GetIndexParameters().Length == 0 && zielEigenschaft != null && zielEigenschaft.CanWrite
                    && zielEigenschaft.PropertyType == eigenschaft.PropertyType)
                    zielEigenschaft.SetValue(ziel, eigenschaft.GetValue(quelle));
            }
        }
    }
}
