/*
 * The three about entries a user can pick: Facebook, Youtube, Web.
 */
namespace LanmeRix.Enums
{
    public enum AboutItem
    {
        Facebook,
        Youtube,
        Web
    }
}
