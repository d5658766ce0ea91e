using System;
using System.Collections.Generic;



namespace Tallalix.Foundation
{
    /// <summary>
    /// Zusätzliche Methode für das Arbeiten mit Char-Objekten.
    /// </summary>
    public static class CharExtensions
    {
        public static bool Contains(this char[] instance, char symbol)
        {
            foreach (char c in instance)
            {
                if (c == symbol)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Prüft ob das übergebene Zeichen in der Menge von unerlaubten Zeichen liegt.
        /// </summary>
        /// <param name="instance">Prüfzeichen.</param>
        /// <returns>TRUE, wenn das Zeichen unerlaubt ist.</returns>
        public static bool IsForbiddenCharacter(this char instance)
        {
            string allowedCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz-.";
            return instance.ToString().HasForbiddenCharacters(allowedCharacters, false);
        }

        /// <summary>
        /// Wandelt ein Char-Array in eine Liste von Strings um.
        /// </summary>
        /// <param name="instance">Ausgabe-Array.</param>
        /// <returns>Liste von Strings.</returns>
        public static List<string> ToStringList(this char[] instance)
        {
            return new List<char>(instance).ConvertAll<string>(
                              item => item.ToString());
        }


    }
}
