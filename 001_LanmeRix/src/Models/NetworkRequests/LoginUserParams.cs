/*
 * Login request body holding the affiliate number and password, plus the inherited key.
 */
namespace LanmeRix.Models.NetworkRequests
{
    public class LoginUserParams : BaseParams
    {
        public string NumAfiliacion { get; set; }
        public string Password { get; set; }
    }
}
