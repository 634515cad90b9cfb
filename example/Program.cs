// The start: does the host's part, opening the MAP Custom Tab Setup screen in two sessions.
namespace Welririx.Billing
{
    using System;
    using System.Linq;
    using Welririx.Core.Security;
    using Welririx.Escape;

    public static class Program
    {
        public static void Main(string[] accessIds)
        {
            // Each command-line argument is parsed as one access id for the user; an argument that
            // is not an integer makes int.Parse throw before any session starts.
            User user = new User(accessIds.Select(int.Parse).ToArray());
            // Both sessions share the static Database, so a setup saved in session 1 is still
            // there in session 2.
            for (int session = 1; session <= 2; session++)
            {
                MAPCustomTabSetupApplet applet = new MAPCustomTabSetupApplet();
                // The interpolated parts are evaluated left to right, so Open runs before ViewPage
                // and ViewTabTitle are read; ViewPage stays null when Open set no page.
                Console.WriteLine($"Session {session}: open: {applet.Open(user)}; view page: {applet.ViewPage ?? "none, no screen opened"}; title: {applet.ViewTabTitle}");
                if (applet.ViewPage != null)
                {
                    // DefaultSaveRule runs before the row count is read, so the count includes
                    // this save.
                    Console.WriteLine($"  save: {applet.DefaultSaveRule()}; setups stored: {Database.Rows("MAPCustomTabSetup").Count}");
                    applet.Close();
                }
            }
        }
    }
}
