/*
 * Tests of MAPCustomTabSetupApplet and MAPCustomTabSetup: opening only with the right access id,
 * one save followed by updates, clearing session state on Close, and failing saves and updates.
 * xUnit builds a new class instance for each test, so m_Applet starts unopened in every test. The
 * tables in Database are static, though, and every test shares them.
 */
namespace Welririx.Billing
{
    using Welririx.Core;
    using Welririx.Core.Security;
    using Welririx.Escape;
    using Xunit;

    public class MAPCustomTabSetupAppletTests
    {
        private readonly MAPCustomTabSetupApplet m_Applet = new();

        [Fact]
        public void OpensTheScreenOnlyWithViewAccess()
        {
            Assert.True(m_Applet.Open(new User(35678)).IsSuccess);
            Assert.EndsWith("/MAPCustomTabSetupPage.aspx", m_Applet.ViewPage);
            Assert.Equal("MAP Custom Tab Setup", m_Applet.ViewTabTitle);

            // A user holding only 35679 gets an applet with no view page.
            MAPCustomTabSetupApplet denied = new();
            denied.Open(new User(35679));
            Assert.Null(denied.ViewPage);
        }

        [Fact]
        public void SavesTheSetupOnceThenUpdatesIt()
        {
            // The count is read first because rows stored by other tests stay in the shared static
            // table.
            int before = Database.Rows("MAPCustomTabSetup").Count;
            for (int session = 0; session < 2; session++)
            {
                MAPCustomTabSetupApplet applet = new();
                Result result = applet.Open(new User(35678));
                result += applet.DefaultSaveRule();
                Assert.True(result.IsSuccess, result.ToString());
                applet.Close();
            }
            // The test expects the first session to add a row and the second to update that row,
            // so the table grows by exactly one.
            Assert.Equal(before + 1, Database.Rows("MAPCustomTabSetup").Count);
        }

        [Fact]
        public void CloseClearsTheSessionState()
        {
            m_Applet.Open(new User(35678));
            Assert.True(m_Applet.State.ContainsKey("ToModify"));
            m_Applet.Close();
            Assert.False(m_Applet.State.ContainsKey("ToModify"));
        }

        [Fact]
        public void SaveWithNoComponentFailsWithItsMessage()
        {
            // m_Applet was never opened here, so saving has no component to work on.
            Result result = m_Applet.DefaultSaveRule();
            Assert.Equal("Cannot save: the MAP Custom Tab Setup component is missing.", result.ToString());
        }

        [Fact]
        public void UpdateWithNoRowFails()
        {
            // A new setup still has key 0. Database.Insert numbers keys from 1 (an empty table
            // gives LastOrDefault 0, plus 1), so no row has key 0, Database.Update returns false,
            // and the Result carries a message.
            Assert.False(new MAPCustomTabSetup().Update().IsSuccess);
        }
    }
}
