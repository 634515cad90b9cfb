namespace Welririx.Billing
{
    using System.Linq;
    using Welririx.Core;
    using Welririx.Escape;

    /// <summary>
    /// The MAP Custom Tab Setup business component, kept in the MAPCustomTabSetup table
    /// </summary>
    public class MAPCustomTabSetup : IMAPCustomTabSetup, IMAPCustomTabSetupBase
    {
        private const string m_Table = "MAPCustomTabSetup";

        /// <summary>
        /// The saved setup's key, 0 while none is saved
        /// </summary>
        public int MAPCustomTabSetupKey { get; private set; }

        public Result GetMAPCustomTabSetup()
        {
            MAPCustomTabSetupKey = Database.Rows(m_Table).Keys.FirstOrDefault();
            return Result.Success;
        }

        public Result Add()
        {
            MAPCustomTabSetupKey = Database.Insert(m_Table, MemberwiseClone());
            return Result.Success;
        }

        public Result Update()
        {
            Result result = Result.Success;
            if (!Database.Update(m_Table, MAPCustomTabSetupKey, MemberwiseClone()))
            {
                result += new Result(this, MAPCustomTabSetupApplet.ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe, "No MAP Custom Tab Setup has key " + MAPCustomTabSetupKey);
            }
            return result;
        }
    }
}
