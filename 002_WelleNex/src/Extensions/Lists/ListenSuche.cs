using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using WelleNex.DbModel.TableDescription;

namespace WelleNex.Extensions.Lists
{
    /// <summary>
    /// Suche und Abgleich der im Speicher gehaltenen Listen, ohne WPF: die ListHelperClass filtert
    /// und pflegt ihre Liste damit.
    /// </summary>
    public static class ListenSuche
    {
        /// <summary>
        /// Ob der Eintrag zum Suchtext passt: jedes Wort des Suchtexts muss, ohne Rücksicht auf
        /// Groß- und Kleinschreibung, in einem seiner Werte vorkommen (ohne Ja/Nein-Werte und Listen). Ein leerer Suchtext passt immer.
        /// </summary>
        public static bool Passt(object eintrag, string suchtext)
        {
            if (string.IsNullOrWhiteSpace(suchtext))
            {
                return true;
            }
            if (eintrag == null)
            {
                return false;
            }

            var werte = eintrag.GetType().GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(bool)
                            && (p.PropertyType == typeof(string) || !typeof(IEnumerable).IsAssignableFrom(p.PropertyType)))
                .Select(p => Convert.ToString(p.GetValue(eintrag, null), CultureInfo.CurrentCulture))
                .Where(wert => !string.IsNullOrEmpty(wert))
                .ToList();

            return suchtext.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                .All(wort => werte.Any(wert => wert.IndexOf(wort, StringComparison.CurrentCultureIgnoreCase) >= 0));
        }

        /// <summary>
        /// Übernimmt eine gespeicherte Änderung in die Liste: ein neuer Eintrag kommt dazu, ein
        /// geänderter ersetzt den alten (oldElement, sonst den mit derselben ID) an seiner Stelle,
        /// ein gelöschter fällt heraus.
        /// </summary>
        public static void Uebernehme<T>(ObservableCollection<T> liste, T element, ElementAction action, T oldElement = null)
            where T : Tabelleneintrag
        {
            var alt = oldElement != null && liste.Contains(oldElement)
                ? oldElement
                : liste.FirstOrDefault(eintrag => eintrag == element || (element.ID != 0 && eintrag.ID == element.ID));
            var stelle = alt == null ? -1 : liste.IndexOf(alt);

            switch (action)
            {
                case ElementAction.Insert:
                    liste.Add(element);
                    break;
                case ElementAction.Update:
                    if (stelle >= 0)
                    {
                        liste[stelle] = element;
                    }
                    else
                    {
                        liste.Add(element);
                    }
                    break;
                case ElementAction.Delete:
                    if (stelle >= 0)
                    {
                        liste.RemoveAt(stelle);
                    }
                    break;
            }
        }
    }
}
