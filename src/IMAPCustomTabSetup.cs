/*
 * Contracts for loading, adding and updating a MAP Custom Tab Setup, and for reading its key.
 */
namespace Welririx.Billing
{
    using Welririx.Core;

    public interface IMAPCustomTabSetup
    {
        Result GetMAPCustomTabSetup();

        Result Add();

        Result Update();
    }

    public interface IMAPCustomTabSetupBase
    {
        int MAPCustomTabSetupKey { get; }
    }
}
