/*
 * A single shared header view: its buttons shut the app down, open the module-unlock, backup and
 * settings dialogs, open the manual link or change the Mandant. It also offers a language choice.
 * Picking a language writes it to an ini setting, asks whether to restart now and restarts if the
 * user agrees. Bindings learn of changes through PropertyChanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using WelleNex.Annotations;
using WelleNex.Mirage;
using WelleNex.Settings;

namespace WelleNex.Home
{
    public partial class TopContentView : INotifyPropertyChanged
    {
        private string _spracheGewaehlt;
        /// <summary>
        /// Ini setting GUI/SPRACHE, read as a string. SpracheGewaehlt falls back to it and
        /// IniSprache writes it.
        /// </summary>
        private readonly Einstellungen.Setting _iniSprache = new Einstellungen.Setting("GUI", "SPRACHE", Einstellungen.Setting.Source.IniFile, Einstellungen.Setting.ValueType.String);

        /// <summary>
        /// Builds the only instance once. The constructor is private, so other code can reach the
        /// view only through Instance.
        /// </summary>
        static TopContentView()
        {
            Instance = new TopContentView();
        }

        private TopContentView()
        {
            InitializeComponent();
        }

        public static TopContentView Instance { get; private set; }

        /// <summary>
        /// Hidden when IsKbo3 is set or MandantenStart is not open. No PropertyChanged is raised
        /// for it here.
        /// </summary>
        public bool MandantWechselnSehen => !CommonCode.IsKbo3 && MandantenStart.Instance.Open;

        public bool HandbuchSehen => !CommonCode.IsKbo3;

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            App.Shutdown();
        }

        private void ButtonModuleFreischalten_Click(object sender, RoutedEventArgs e)
        {
            var mskAct = new MirageStart();
            mskAct.SwitchContent(MirageAnsicht.ModuleAktivieren);
            mskAct.ShowDialog();
        }

        private void ButtonBackup_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new WelleNex.Apps.BackupAndRestore.BackupAndRestoreView();
            dialog.ShowDialog();
        }

        private void ButtonSettings_Click(object sender, RoutedEventArgs e)
        {
            EinstellungenStart dialogue = new EinstellungenStart();
            dialogue.ShowDialog();
        }

        private void ButtonHandbuch_Click(object sender, RoutedEventArgs e)
        {
            CommonCode.OpenLink("http://www.handbuch.example/index.html");
        }

        private void ButtonChangeMandant_Click(object sender, RoutedEventArgs e)
        {
            Mandanten.Instance.ChangeMandant();
        }

        /// <summary>
        /// A new list is built on every read. The three names must match the literals in
        /// IniSettingIstGueltigeSprache.
        /// </summary>
        public static IEnumerable<string> Sprachen => new List<string>
                                                      {
                                                          "Deutsch",
                                                          "English",
                                                          "Türkçe"
                                                      };

        public string SpracheGewaehlt
        {
            // The user's pick wins, then a valid ini value, then the first list entry. Example: no
            // pick and the ini holds "Français", which is not in the list, so "Deutsch" is
            // returned.
            get { return _spracheGewaehlt ?? (IniSettingIstGueltigeSprache ? _iniSprache.Val : Sprachen.FirstOrDefault()); }
            set
            {
                if (value == _spracheGewaehlt)
                    return;
                // The ini write and restart prompt in IniSprache run before the notification below
                // is raised.
                IniSprache = _spracheGewaehlt = value;
                OnPropertyChanged();
            }
        }

        private string IniSprache
        {
            set
            {
                // Choosing the language already stored shows no prompt and writes nothing.
                if (value == _iniSprache.Val)
                    return;
                var res = MessageBox.Show("Sprache wurde geändert!\nDiese Änderungen werden erst nach einem Neustart sichtbar!\nWollen sie jetzt neu Starten?", "Neustart?", MessageBoxButton.YesNo, MessageBoxImage.Question);
                // The value is saved whatever the answer, so answering No still applies it at the
                // next start.
                _iniSprache.Val = value;
                if (res == MessageBoxResult.Yes)
                    App.Restart();
                OnPropertyChanged(nameof(SpracheGewaehlt));
            }
        }

        private bool IniSettingIstGueltigeSprache
        {
            get
            {
                var sprache = _iniSprache.Val;
                // Case-sensitive ordinal comparison, so "deutsch" is not accepted and the getter
                // falls back to the list's first entry.
                return !string.IsNullOrEmpty(sprache) && (sprache.Equals("Deutsch") || sprache.Equals("English") || sprache.Equals("Türkçe"));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
