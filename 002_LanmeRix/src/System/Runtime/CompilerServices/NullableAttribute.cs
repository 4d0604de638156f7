#pragma warning disable
namespace System.Runtime.CompilerServices
{
    [AttributeUsageAttribute(AttributeTargets.Class
      | AttributeTargets.Event
      | AttributeTargets.Field
      | AttributeTargets.GenericParameter
      | AttributeTargets.Parameter
      | AttributeTargets.Property
      | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
    #if (ENABLE_JB_NULLNESS_ANNOTATIONS && !ENABLE_JB_NULLNESS_ANNOTATIONS_ALL)
    [Microsoft.CodeAnalysis.EmbeddedAttribute]
    #endif
    internal sealed class NullableAttribute : Attribute
    {
      /// <summary>
      /// Gets a flag that indicates whether a property, method, or field is not null or can be null.
      /// </summary>
      public readonly byte[] NullableFlags;

      /// <summary>
      /// Initializes the attribute with a value that indicates whether a property, method, or field is not null or can be null.
      /// </summary>
      public NullableAttribute(byte flag)
      {
        NullableFlags = new[] { flag };
      }

      /// <summary>
      /// Initializes the attribute with an array that indicates whether a property, method, or field is not null or can be null.
      /// </summary>
      public NullableAttribute(byte[] flags)
      {
        NullableFlags = flags;
      }
    }
}
#pragma warning restore
