/*
 * Turns on visual styles and text rendering, then runs the SelsaVan form as the main window until
 * it closes.
 */
using System;
using System.Windows.Forms;

namespace SelsaVan
{
  internal static class Program
  {
    /// <summary>
    /// Startet das Programm zur Datenübernahme.
    /// </summary>
    [STAThread]
    private static void Main()
    {
      Application.EnableVisualStyles();
      // This must run before any form is created, or it throws.
      Application.SetCompatibleTextRenderingDefault(false);
      Application.Run(new SelsaVan());
    }
  }
}
