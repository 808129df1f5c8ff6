namespace WelleNex.Einstellungen
{
    /// <summary>
    /// Die Einstellungen, die schon beim Start gelten, bevor die Datenbank offen ist; sie stehen
    /// in der settings.ini.
    /// </summary>
    public sealed class StartSettings
    {
        private static readonly StartSettings _instance = new StartSettings();

        private readonly Setting _useCleartype = new Setting("Start", "UseCleartype", Setting.Source.IniFile, Setting.ValueType.String);

        private StartSettings()
        {
        }

        public static StartSettings Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// "1", wenn Texte mit ClearType dargestellt werden, sonst "0".
        /// </summary>
        public string UseCleartype
        {
            get { return _useCleartype.Val; }
            set { _useCleartype.Val = value; }
        }
    }
}
