namespace Welririx.Billing
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Security;
    using Welririx.Core.Utilities;
    using Welririx.Escape;
    using Welririx.UI.Web;

    /// <summary>
    /// Applet for the single MAP custom tab setup. It loads the record once, remembers in state
    /// whether it already exists, and saves it with Add or Update accordingly.
    /// </summary>
    public class MAPCustomTabSetupApplet : VisualApplet
    {
        /// <summary>
        /// ToModify
        /// </summary>
        private const string m_Modify = "ToModify";

        /// <summary>
        /// Welririx.Billing.MAPCustomTabSetup
        /// </summary>
        private const string m_Moniker_MAPCustomTabSetup = "Welririx.Billing.MAPCustomTabSetup";

        /// <summary>
        /// MAPCustomTabSetup component id
        /// </summary>
        private const string m_CompId_MAPCustomTabSetup = "MAPCustomTabSetup";

        private const int m_AccId_MAPCustomTabSetup = 35679;

        private const int m_AccId_MAPCustomTabSetup_View = 35678;

        /// <summary>
        /// static product family
        /// </summary>
        private const string m_sProductFamily = "Billing";

        protected override string PageUrl
        {
            get
            {
                return PagePath + "/MAPCustomTabSetupPage.aspx";
            }

        }


        public MAPCustomTabSetupApplet() : base()
        {
        }

        /// <summary>
        /// Clears the state of all session variables stored in the session
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Dropping the stored mode keeps a later save from reusing an earlier load's
            // Add/Update decision.
            ClearStateValue(m_Modify);
            base.CleanUpStateSettings();
        }

        /// <summary>
		/// Load up the current page
		/// </summary>
		/// <returns>A failure result if the call fails</returns>
        public override Result InitView()
        {
            Result result = Result.Success;

            // Without view access no page is set, yet the result stays Success.
            if (CurrentUser.HasAccess(m_AccId_MAPCustomTabSetup_View))
            {
                result += SetViewPage(PageUrl);
            }

            return result;
        }

        /// <summary>
        /// Set default values for the applet.
        /// This applet is created without a 
        /// context business component; so we
        /// are not passing a context component
        /// to the default values method.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            this.PageValidationMode = PageValidationMode.Full;
            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                // The component is registered only when the base defaults succeed. InitialLoad and
                // DefaultSaveRule look it up by this id and report NULLComponentInCompList when it
                // is absent.
                this.CompList.Add(m_Moniker_MAPCustomTabSetup, m_CompId_MAPCustomTabSetup);
            }

            return result;
        }

        /// <summary>
        /// Performs all first time load operations
        /// for the applet
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            result += base.InitialLoad();

            if (result.IsSuccess)
            {
                // Set view tab title to show in header.
                result += this.SetViewTabTitle("MAP Custom Tab Setup");
            }

            if (result.IsSuccess)
            {
                // Yields null both when the id is not registered and when the component lacks this
                // interface.
                IMAPCustomTabSetup i_MAPCustomTabSetup = this.CompList.GetByID(m_CompId_MAPCustomTabSetup) as IMAPCustomTabSetup;
                if (i_MAPCustomTabSetup != null)
                {
                    result += i_MAPCustomTabSetup.GetMAPCustomTabSetup();

                    if (result.IsSuccess)
                    {
                        // A key above zero means a stored setup was loaded, so saves should update
                        // it. Zero or below means nothing exists yet, so the first save adds.
                        if (((IMAPCustomTabSetupBase)i_MAPCustomTabSetup).MAPCustomTabSetupKey > 0)
                        {
                            this.SaveStateValue(m_Modify, "true");
                        }
                        else
                        {
                            this.SaveStateValue(m_Modify, "false");
                        }
                    }
                    else
                    {
                        result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe,
                        ServerApplication.Strings.LoadLocalString("ConsumptionValueTitleSetupApplet_InitialLoadUnabletoLoadComponent"));
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Severe,
                        ServerApplication.Strings.LoadLocalString("ConsumptionValueTitleSetupApplet_InitialLoadNullComponentValue"));

                }
            }
            else
            {
                // Reached when either the base load or the title setup failed.
                result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Severe,
                    ServerApplication.Strings.LoadLocalString("ConsumptionValueTitleSetupApplet_IniialLoadFailed"));
            }

            return result;
        }
        
        /// <summary>
        /// DefaultSaveRule To save the setup
        /// </summary>
        public override Result DefaultSaveRule()
        {
            Result result = Result.Success;
            IMAPCustomTabSetup i_MAPCustomTabSetup = this.CompList.GetByID(m_CompId_MAPCustomTabSetup) as IMAPCustomTabSetup;

            if (i_MAPCustomTabSetup != null)
            {
                if (result.IsSuccess)
                {

                    // The stored mode picks the write. Only "true" (case and surrounding spaces
                    // ignored) updates the existing record. Any other value adds a new one.
                    string s_currentmode = this.GetStateValue(m_Modify).ToString().Trim().ToLower();

                    if (s_currentmode.Equals("true"))
                    {
                        result += i_MAPCustomTabSetup.Update();
                    }
                    else
                    {
                        result += i_MAPCustomTabSetup.Add();
                    }

                    if (result.IsSuccess)
                    {
                        // The applet is marked clean only once the write has succeeded, so failed
                        // saves keep their pending changes.
                        this.IsClean = true;
                        // After a successful Add the record now exists, so the mode flips to
                        // "true" and the next save updates instead of adding a duplicate.
                        this.SaveStateValue(m_Modify, "true");
                    }
                }
            }
            else
            {
                result += new Result(this, ResultCodesApplet.NULLComponentInCompList, ResultSeverity.Severe,
                    ServerApplication.Strings.LoadLocalString("ConsumptionValueTitleSetupApplet_DefaultSaveRuleNullComponent"));
            }
            return result;
        }

        /// <summary>
        /// All the result codes for the applet make sure to update the respective Rssp page
        /// if there is a change 
        /// </summary>
        public struct ResultCodesApplet
        {

            /// <summary>
            /// NULL Component is missing from the compList
            /// </summary>
            public const long NULLComponentInCompList = 0x00000000L;

            /// <summary>
            /// An operation on the component failed.
            /// </summary>
            public const long FAILEDOperation = 0x00000001L;
        }
    }
}
