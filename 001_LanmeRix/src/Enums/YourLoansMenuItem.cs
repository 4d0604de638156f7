/*
 * Two loan menu choices: run a simulation or view the current loan.
 */
namespace LanmeRix.Enums
{
    public enum YourLoansMenuItem
    {
        Simulation,
        CurrentLoan
    }
}
