/*
 * Empty internal marker attribute; compiler warnings are disabled around its declaration.
 */
#pragma warning disable
namespace Microsoft.CodeAnalysis
{
    internal sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
#pragma warning restore
