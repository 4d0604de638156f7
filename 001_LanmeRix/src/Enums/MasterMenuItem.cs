/*
 * Main menu entries; values follow declaration order starting at 0.
 */
namespace LanmeRix.Enums
{
    public enum MasterMenuItem
    {
        Logout,
        About,
        Privacy,
        Address,
        Email,
        Phone,
        Mode,
        ChangePasword,
        Version
    }
}
