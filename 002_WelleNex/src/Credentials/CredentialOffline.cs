namespace WelleNex.Credentials
{
    /// <summary>
    /// Die Berechtigung einer Installation, die ihre Lizenz selbst (in ihrer Datenbank) hält; sie
    /// lässt sich auch telefonisch freischalten.
    /// </summary>
    public class CredentialOffline : Credential
    {
        /// <summary>
        /// Zeigt den Lizenz-Viewer: die Kennung der Installation für den Anruf und die Eingabe des
        /// Freischaltcodes, den es dafür gibt.
        /// </summary>
        public void ZeigeLicViewer()
        {
            new LicViewer(this).ShowDialog();
        }

        /// <summary>
        /// Gibt den am Telefon genannten Freischaltcode an den Lizenzserver.
        /// </summary>
        public bool AktiviereTelefonisch(string freischaltcode)
        {
            return Uebernimm(new LizenzserverClient().AktiviereTelefonisch(Installation, (freischaltcode ?? "").Trim()));
        }
    }
}
