using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace Tallalix.Foundation.Utility
{
	/// <summary>
	/// This class provides methods and extention, that extend the normal object possibilities
	/// </summary>
	public static class Helper
	{
        /// <summary>
        /// Generates a new GUID in string
        /// </summary>
        public static string NewGuid
        {
            get { return System.Guid.NewGuid().ToString(); }
        }

        /// <summary>
        /// Generates a random string with the given length.
        /// </summary>
        /// <param name="length">Specifies how many characters the generated sting will contain</param>
        /// <param name="withSpecialChars">adds some special chars (e.g. '!§$%&/()§=?-+') to the character base</param>
        /// <returns>the generated string</returns>
        public static string GenerateRandomString(int length, bool withSpecialChars)
        {
            StringBuilder builder = new StringBuilder();
            string charBase = "1234567890ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvw";
            if(withSpecialChars)
                charBase = charBase + "!()#?§*%$&=+-";
            // A fresh generator is created per call and disposed when the loop ends, so no random
            // state is shared between calls.
            using (RandomNumberGenerator random = RandomNumberGenerator.Create())
            {
                // Four bytes are read per character and turned into one unsigned 32-bit value.
                byte[] buffer = new byte[4];
                for (int i = 0; i < length; i++)
                {
                    random.GetBytes(buffer);
                    // The index is the value modulo the base length, so it always falls inside
                    // charBase; with 59 plain characters a value of 120 picks index 2.
                    builder.Append(charBase[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)charBase.Length)]);
                }
            }
            
            // A length of zero or less never enters the loop and yields an empty string.
            return builder.ToString();
        }
	}
}
