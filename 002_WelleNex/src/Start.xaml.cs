namespace WelleNex
{
    using System;
    using System.Collections.Generic;

    using WelleNex.Common.SplashScreen;
    using WelleNex.Extensions;

    /// <summary>
    /// Das Hauptfenster: obere Leiste, Seitenmenü und der Seitenbereich, in dem SwitchContent die
    /// Seiten wechselt.
    /// </summary>
    public partial class Start : WellenexWindow
    {
        /// <summary>
        /// Das Handbuch, das auch die obere Leiste öffnet; ShowHelp springt darin zum Thema.
        /// </summary>
        private const string Handbuch = "http://www.handbuch.example/index.html";

        /// <summary>
        /// Die Seiten des Seitenbereichs, je Seite eine Zeile. Die Startseite hat keinen eigenen
        /// Inhalt.
        /// </summary>
        private static readonly Dictionary<SwitchContentType, Func<object>> Seiten = new Dictionary<SwitchContentType, Func<object>>
        {
            { SwitchContentType.Home, () => null },
            { SwitchContentType.ProductsData, () => DataViews.ProductDataView.Instance },
            { SwitchContentType.ProductsList, () => ListViews.Products.ListView.Instance },
            { SwitchContentType.Offers, () => ListViews.Documents.OffersListView.Instance },
            { SwitchContentType.OrderConfirmations, () => ListViews.Documents.OrderConfirmationsListView.Instance },
            { SwitchContentType.Orders, () => ListViews.Documents.OrdersListView.Instance },
            { SwitchContentType.Invoices, () => ListViews.Documents.InvoicesListView.Instance },
            { SwitchContentType.DeliveryNotes, () => ListViews.Documents.DeliveryNotesListView.Instance },
            { SwitchContentType.CreditNotes, () => ListViews.Documents.CreditNotesListView.Instance },
            { SwitchContentType.DocumentWizard, () => Wizard.WizardPage.Aktuell },
        };

        /// <summary>
        /// Die zuvor gezeigten Seiten, für SwitchContentType.Last.
        /// </summary>
        private readonly Stack<SwitchContentType> _verlauf = new Stack<SwitchContentType>();

        private SwitchContentType _aktuelleSeite = SwitchContentType.Home;

        static Start()
        {
            Instance = new Start();
        }

        private Start()
        {
            InitializeComponent();

            // Sobald das Hauptfenster zu sehen ist, hat der Startbildschirm ausgedient.
            ContentRendered += (sender, args) => Splasher.CloseSplash();

            // Das Hauptfenster wird nicht nur versteckt: mit ihm endet das Programm.
            Closing += (sender, args) => Beenden();
        }

        public static Start Instance { get; private set; }

        /// <summary>
        /// Die Themen des Handbuchs, die die Seiten über ihre Hilfe-Schaltfläche aufrufen.
        /// </summary>
        public enum SwitchHelp
        {
            ProductsList,
            WizardStepCustomer,
            WizardStepProduct,
            WizardStepGeneral
        }

        /// <summary>
        /// Zeigt die Seite im Seitenbereich; Last kehrt zur vorigen Seite zurück (ohne Verlauf zur
        /// Startseite).
        /// </summary>
        public void SwitchContent(SwitchContentType seite)
        {
            if (seite == SwitchContentType.Last)
            {
                Zeige(_verlauf.Count > 0 ? _verlauf.Pop() : SwitchContentType.Home);
                return;
            }

            _verlauf.Push(_aktuelleSeite);
            Zeige(seite);
        }

        private void Zeige(SwitchContentType seite)
        {
            ContentControlCentral.Content = Seiten[seite]();
            _aktuelleSeite = seite;
        }

        /// <summary>
        /// Öffnet das Handbuch beim Thema.
        /// </summary>
        public void ShowHelp(SwitchHelp thema)
        {
            CommonCode.OpenLink(Handbuch + "#" + thema);
        }

        private static void Beenden()
        {
            App.Shutdown();
        }
    }
}
