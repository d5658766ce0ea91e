using System;
using System.Text;

namespace Tallalix.Foundation.PluginBase
{

   /// <summary>
   /// This exception keeps its own message and inner exception in private fields and hands both to
   /// the base class, so code that reads them through an Exception reference gets the same values.
   /// </summary>
   public class ComponentException : Exception
   {
      private Exception _innerException;
      private string _message = "";

      /// <summary>
      /// Default constructor.
      /// </summary>
      public ComponentException()
      {
         // The text below is combined with a type-name prefix whenever Message is read.
         _message = "The component throw a exception.";
      }

      /// <summary>
      /// Constructor with message parameter.
      /// </summary>
      /// <param name="message">The message from exception.</param>
      public ComponentException(string message)
         : base(message)
      {
         _message = message;
      }

      /// <summary>
      /// Constructor with the exception parameter.
      /// </summary>
      /// <param name="exception">The exception to clone.</param>
      public ComponentException(ComponentException exception)
         : base(exception._message, exception.InnerException)
      {
         // The source's own text, without the prefix that its Message adds.
         this._message = exception._message;
         this._innerException = exception.InnerException;
      }

      /// <summary>
      /// Constructor with message and inner exception parameters.
      /// </summary>
      /// <param name="message">The message from exception.</param>
      /// <param name="innerException">The inner exception from exception.</param>
      public ComponentException(string message, Exception innerException)
         : base(message, innerException)
      {
         this._message = message;
         this._innerException = innerException;
      }

      /// <summary>
      /// The Message.
      /// </summary>
      public override string Message
      {
         get
         {
            StringBuilder sb = new StringBuilder();

            sb.Append("An exception from type [");
            sb.Append(this.GetType().Name);
            sb.Append("] was thrown.");
            // The separating space is added only when there is a message, so an empty message ends
            // right after "was thrown.".
            if (this._message.Length > 0)
            {
               sb.Append(" ");
            }
            sb.Append(this._message);

            return sb.ToString();
         }
      }

      /// <summary>
      /// Returns the InnerException.
      /// </summary>
      public new Exception InnerException { get { return this._innerException; } }
   }

   /// <summary>
   /// This exception keeps the component name apart from the message, so callers can read it even
   /// when a custom message is given.
   /// </summary>
   public class ComponentNotFoundException : ComponentException
   {
      private string _componentName = "";

      /// <summary>
      /// Constructor with the ComponentName parameter.
      /// </summary>
      /// <param name="componentName">The Name of the missing component.</param>
      public ComponentNotFoundException(string componentName)
         : base("The Component [" + componentName + "] could not be found.")
      {
         this._componentName = componentName;
      }

      /// <summary>
      /// Constructor with ComponentName and a Custom Message parameters.
      /// </summary>
      /// <param name="componentName">The Name of the missing component.</param>
      /// <param name="message">The message from exception.</param>
      public ComponentNotFoundException(string componentName, string message)
         : base(message)
      {
         this._componentName = componentName;
      }

      /// <summary>
      /// Constructor with ComponentName, Message and inner exception parameters.
      /// </summary>
      /// <param name="componentName">The Name of the missing component.</param>
      /// <param name="message">The message from exception.</param>
      /// <param name="innerException">The inner exception from exception.</param>
      public ComponentNotFoundException(string componentName, string message, Exception innerException)
         : base(message, innerException)
      {
         this._componentName = componentName;
      }

      /// <summary>
      /// The Name of the missing component.
      /// </summary>
      public string ComponentName { get { return this._componentName; } }
   }

}
