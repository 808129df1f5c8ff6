// Stand-in für das Update-Programm des Herstellers (WelleNexUpdate.exe). StartInit.Check4Updates
// startet es ohne Argumente bei jedem Programmstart; das echte Programm fragt den Update-Server
// des Herstellers nach einer neuen Version und spielt sie ein. Der Server ist hier nicht zu haben:
// dieser Stand-in startet und endet, ohne etwas zu ändern.
namespace WelleNexUpdate
{
    internal static class Program
    {
        private static void Main()
        {
        }
    }
}
