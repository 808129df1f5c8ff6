/*
 * Opens the SelsaVan form against installation folders created under the root folder Firma and
 * reads its private controls through reflection. An existing Firma folder is moved to a unique
 * name first; finally deletes the test folders and moves the original back.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace WelleNex.Tests
{
    /// <summary>
    /// SelsaVan sucht die alten Installationen unter der Laufwerkswurzel, hier "/". Ein schon
    /// vorhandener Ordner "WelleNex GmbH" wird für den Test beiseitegelegt.
    /// </summary>
    public class SelsaVanTests
    {
        private const string Firma = "/WelleNex GmbH";

        [Fact]
        public void Erkennt_die_alten_Installationen_und_waehlt_die_neueste()
        {
            // A GUID suffix makes the aside name unique, so it cannot collide with an existing
            // folder.
            var beiseite = Firma + ".vor-test-" + Guid.NewGuid().ToString("N");
            if (Directory.Exists(Firma))
                Directory.Move(Firma, beiseite);
            try
            {
                // With no installations, every year option is disabled and both migrate buttons
                // are hidden.
                using (var form = Starte())
                {
                    Assert.False(Feld<RadioButton>(form, "radKB14").Enabled);
                    Assert.False(Feld<RadioButton>(form, "radKB12").Enabled);
                    Assert.False(Feld<Button>(form, "btnMigrate").Visible);
                    Assert.False(Feld<Button>(form, "btnMigrateOld").Visible);
                }

                Installation("WelleNex 2012", null);
                // With only the 2012 installation, KB12 is selected and only the button for the
                // old migration is shown.
                using (var form = Starte())
                {
                    Assert.True(Feld<RadioButton>(form, "radKB12").Checked);
                    Assert.False(Feld<Button>(form, "btnMigrate").Visible);
                    Assert.True(Feld<Button>(form, "btnMigrateOld").Visible);
                }

                Installation("WelleNex 2013", "[Network]\nInUse=1\n");
                Installation("WelleNex 2014", "[Network]\nInUse=0\n");
                // With 2013 and 2014 present, the newest, 2014, is preselected and the regular
                // migrate button is shown.
                using (var form = Starte())
                {
                    Assert.True(Feld<RadioButton>(form, "radKB14").Checked);
                    Assert.True(Feld<RadioButton>(form, "radKB13").Enabled);
                    Assert.Equal("WelleNex 2014 ist zur Datenübernahme bereit", Feld<TextBox>(form, "txtSelected").Text);
                    Assert.True(Feld<Button>(form, "btnMigrate").Visible);
                    Assert.False(Feld<Button>(form, "btnMigrateOld").Visible);

                    // Switching the selection updates the text, and the 2013 installation is
                    // reported in network mode from InUse=1 in its settings.ini.
                    Feld<RadioButton>(form, "radKB13").Checked = true;
                    Assert.Equal("WelleNex 2013 im Netzwerk-Modus ist zur Datenübernahme bereit", Feld<TextBox>(form, "txtSelected").Text);
                }
            }
            finally
            {
                if (Directory.Exists(Firma))
                    Directory.Delete(Firma, true);
                if (Directory.Exists(beiseite))
                    Directory.Move(beiseite, Firma);
            }
        }

        /// <summary>
        /// An installation is recognised by an empty database/main.mdb; settings.ini is written
        /// only when content is given.
        /// </summary>
        private static void Installation(string ordner, string settings)
        {
            Directory.CreateDirectory(Path.Combine(Firma, ordner, "database"));
            File.WriteAllText(Path.Combine(Firma, ordner, "database", "main.mdb"), "");
            if (settings != null)
                File.WriteAllText(Path.Combine(Firma, ordner, "settings.ini"), settings);
        }

        private static Form Starte()
        {
            // Show followed by DoEvents processes pending window messages before the controls are
            // read. The caller disposes the form.
            var form = new SelsaVan.SelsaVan();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static T Feld<T>(Form form, string name)
        {
            // Reads a non-public instance field by name; GetField returns null for an unknown
            // name, which makes the GetValue call throw.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }
    }
}
