using System;
using System.Collections;

namespace Tallalix.Foundation.SystemLayer
{

   /// <summary>
   /// Manage the Windows Environment variables
   /// </summary>
   public class WindowsEnvironment
   {
      /// <summary>
      /// Static object to access.
      /// </summary>
      public static WindowsEnvironment Self = new WindowsEnvironment();

      #region Constructor

      /// <summary>
      /// Default constructor
      /// </summary>
      public WindowsEnvironment()
      {
      }
      #endregion

      #region Methods

      /// <summary>
      /// Checks for the environment variable and returns the content.
      /// ATTENTION: When the updated variable content, 
      /// you have to Log-Off and Log-On to take the change for other applications.
      /// </summary>
      /// <param name="key">The name of the variable you want to check.</param>
      /// <returns>The content of the variable.</returns>
      public string GetVariable(string key)
      {
         // Without a target, the lookup reads the machine-level variables only, not the user or
         // process ones.
         return GetVariable(key, EnvironmentVariableTarget.Machine);
      }

      /// <summary>
      /// Checks for the environment variable with the supplied target and returns the content.
      /// ATTENTION: When the updated variable content, 
      /// you have to Log-Off and Log-On to take the change for other applications.
      /// </summary>
      /// <param name="key">The name of the variable you want to check.</param>
      /// <param name="target">The target enum of the variable. Where do you check?</param>
      /// <returns>The content of the variable.</returns>
      public string GetVariable(string key, EnvironmentVariableTarget target)
      {
         string values = "";

         // This reads the whole set for the target, so the name can be matched without regard to
         // case.
         IDictionary iDictionary = Environment.GetEnvironmentVariables(target);

         foreach (DictionaryEntry de in iDictionary)
         {
            //Filter all variables for the right one and return the result
            if (de.Key.ToString().ToLower() == key.ToLower())
            {
               // Values are appended, so if two names differ only in case, their contents come
               // back joined into one string. If no name matches, the result is the empty string.
               values += de.Value.ToString();
            }
         }
         return values;
      }

      /// <summary>
      /// Add the value to the key content.
      /// </summary>
      /// <param name="key">The name of the variable.</param>
      /// <param name="value">The extended content of the variable.</param>
      /// <returns>If the content was updated successfully, return true.</returns>
      public bool AddVariable(string key, string value)
      {
         // The call appends to the machine-level variable. Writing at machine level usually needs
         // administrative rights, and other processes see the change only after they restart or
         // the user logs on again.
         return AddVariable(key, value, false, EnvironmentVariableTarget.Machine);
      }

      /// <summary>
      /// Add the value to the key content.
      /// </summary>
      /// <param name="key">The name of the variable.</param>
      /// <param name="value">The extended content of the variable.</param>
      /// <param name="writeCompleteValue">With this option, you can replace the complete content of the key with the value.</param>
      /// <returns>If the content was updated successfully, return true.</returns>
      public bool AddVariable(string key, string value, bool writeCompleteValue)
      {
         return AddVariable(key, value, writeCompleteValue, EnvironmentVariableTarget.Machine);
      }

      /// <summary>
      /// Add the value to the key content.
      /// </summary>
      /// <param name="key">The name of the variable.</param>
      /// <param name="value">The extended content of the variable.</param>
      /// <param name="target">The target enum of the variable. Where do you check?</param>
      /// <returns>If the content was updated successfully, return true.</returns>
      public bool AddVariable(string key, string value, EnvironmentVariableTarget target)
      {
         return AddVariable(key, value, false, target);
      }

      /// <summary>
      /// Add the value to the key content.
      /// </summary>
      /// <param name="key">The name of the variable.</param>
      /// <param name="value">The extended content of the variable.</param>
      /// <param name="writeCompleteValue">With this option, you can replace the complete content of the key with the value.</param>
      /// <param name="target">The target enum of the variable. Where do you check?</param>
      /// <returns>If the content was updated successfully, return true.</returns>
      public bool AddVariable(string key, string value, bool writeCompleteValue, EnvironmentVariableTarget target)
      {
         string values = "";

         // Nothing is written unless the variable already exists, so this method never creates a
         // new variable.
         bool bExist = false;
         IDictionary iDictionary = Environment.GetEnvironmentVariables(target);

         foreach (DictionaryEntry de in iDictionary)
         {
            //Filter all variables for the right one and return the result
            if (de.Key.ToString().ToLower() == key.ToLower())
            {
               // Only the last variable whose name matches without regard to case is kept as the
               // base for the new value.
               values = de.Value.ToString();
               bExist = true;
            }
         }

         //set the complete content of the variable
         if (bExist)
         {
            if (writeCompleteValue)
            {
               values = value;
            }
            else
            {
               // The value is joined directly, with no separator. Callers that extend list
               // variables must supply their own separator, e.g. ";C:\Tools".
               values += value;
            }

            // The write uses the key as the caller supplied it, not the casing of the matched
            // name.
            Environment.SetEnvironmentVariable(key, values, target);
            return true;
         }

         // False means only that no variable with this name exists in the target. Failures while
         // writing surface as exceptions, not as false.
         return false;
      }
      #endregion
   }

}
