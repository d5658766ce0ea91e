using System.Text;

namespace Tallalix.Foundation
{
   /// <summary>
   /// Extends the generic StringBuilder class with own methods.
   /// </summary>
   public static class StringBuilderExtensions
   {
      /// <summary>
      /// Clear the content of the StringBuilder class. That is required for the .NET 3.5
      /// </summary>
      /// <param name="instance">The instance to extend.</param>
      public static void Clear(this StringBuilder instance) { instance.Remove(0, instance.Length); }

      /// <summary>
      /// Clear the content of the StringBuilder class. That is required for the .NET 3.5
      /// </summary>
      /// <param name="instance">The instance to extend.</param>
      /// <param name="obj">The External Instance</param>
      public static void Clear(this StringBuilder instance, StringBuilder obj) { obj.Remove(0, obj.Length); }
   }

}
