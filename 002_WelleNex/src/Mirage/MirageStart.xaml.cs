/*
 * A window that shows one licensing or activation view at a time in CccContent, chosen by a
 * MirageAnsicht value in SwitchContent. The parameterless constructor derives the start view from
 * the credential's demo state and the license check. The other constructor can jump straight to an
 * upgrade view with a preset serial number. Each view receives this window so it can call back
 * into SwitchContent or TelefonischeAktivierung. Closing the window ends the whole application
 * unless the current view is ModuleAktivieren, Upgrade or DemoVersion.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelleNex.Annotations;
using WelleNex.Credentials;
using WelleNex.View.Common;


namespace WelleNex.Mirage
{

    public partial class MirageStart : INotifyPropertyChanged
    {

        private UserControl _cccContent;
        /// <summary>
        /// Set only by the upgrade constructor and read only by the Upgrade case of SwitchContent.
        /// </summary>
        private string Seriennummer { get; set; }
        /// <summary>
        /// Holds the last status given to SwitchContent. Window_Closing reads it to decide whether
        /// to shut down.
        /// </summary>
        private MirageAnsicht AktuelleAnsicht { get; set; }

        public MirageStart()
        {
            InitializeComponent();
            SwitchContent(GetStartContent());
        }

        public MirageStart(bool upgrade, string schluessel)
        {
            InitializeComponent();
            if (upgrade)
            {
                // Must be assigned before SwitchContent, because the Upgrade case copies it into
                // the new view.
                Seriennummer = schluessel;
                SwitchContent(MirageAnsicht.Upgrade);
            }
            else SwitchContent(GetStartContent());
        }

        public bool ShowMirage { get; private set; }

        public UserControl CccContent
        {
            get { return _cccContent; }
            set
            {
                // Null and the same instance are ignored. Keine assigns no view, so the previous
                // one stays and only ShowMirage turns false.
                if (value == null || (_cccContent != null && _cccContent.Equals(value)))
                    return;
                _cccContent = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Checks run in this order: a demo with 0 days left gives Abgelaufen, then a demo with
        /// days left gives DemoVersion. A full non-Kbo3 license whose check reports Gesperrt gives
        /// Gesperrt. Anything else gives Keine.
        /// </summary>
        private MirageAnsicht GetStartContent()
        {
            if (CredentialManager.Credential.IsDemo && CredentialManager.Credential.Demouebrig == 0)
                return MirageAnsicht.Abgelaufen;

            if (CredentialManager.Credential.IsDemo && CredentialManager.Credential.Demouebrig > 0)
                return MirageAnsicht.DemoVersion;

            if (!CredentialManager.Credential.IsDemo && !CredentialManager.Credential.Demo && !CommonCode.IsKbo3 && LizenzPruefung.Instance.AktuellerStatus == Lizenzierungsstati.Gesperrt)
            {
                return MirageAnsicht.Gesperrt;
            }

            return MirageAnsicht.Keine;
        }

        public void SwitchContent(MirageAnsicht status)
        {
            AktuelleAnsicht = status;

            switch (status)
            {
                case MirageAnsicht.Keine:
                    // ShowMirage raises no PropertyChanged, so bindings see only its value when
                    // they read it.
                    ShowMirage = false;

                    break;

                case MirageAnsicht.Abgelaufen:
                    ShowMirage = true;
                    CccContent = new ExpiredView(this);
                    break;

                case MirageAnsicht.AktivierenError:
                    ShowMirage = true;
                    // The error text is copied when the view is created and does not follow later
                    // credential errors.
                    CccContent = new OnlineErrorView(this) {FehlerMsg = CredentialManager.Credential.Error};
                    break;

                case MirageAnsicht.ModuleAktivieren:
                    ShowMirage = true;
                    CccContent = new ActivateModule(this);
                    break;

                case MirageAnsicht.LizenzAktivieren:
                    ShowMirage = true;
                    CccContent = new ActivateLicence(this);
                    break;

                case MirageAnsicht.DemoVersion:
                    ShowMirage = true;
                    CccContent = new DemoView(this);
                    break;

                case MirageAnsicht.Upgrade:
                    ShowMirage = true;
                    // Upgrade reuses the licence-activation view with the serial number filled in.
                    CccContent = new ActivateLicence(this) {SerienNummer = Seriennummer};
                    break;

                case MirageAnsicht.Gesperrt:
                    ShowMirage = true;
                    CccContent = new Gesperrt(this);
                    break;
            }
        }

        public void TelefonischeAktivierung()
        {
            try
            {
                // Only offline credentials have a licence viewer; for any other kind this does
                // nothing.
                var c = CredentialManager.Credential as CredentialOffline;
                if (c != null)
                    c.ZeigeLicViewer();

            }
            catch (Exception ee)
            {
                // Any failure is shown to the user as the full exception text instead of being
                // rethrown.
                MessageBox.Show(ee.ToString());
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // In these three views closing only dismisses the dialog; in all other views it ends
            // the application.
            if (AktuelleAnsicht != MirageAnsicht.ModuleAktivieren && AktuelleAnsicht !=  MirageAnsicht.Upgrade && AktuelleAnsicht != MirageAnsicht.DemoVersion)
                App.Shutdown();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
