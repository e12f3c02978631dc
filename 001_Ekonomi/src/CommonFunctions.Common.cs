using System;
using System.Text;

namespace CommonFunctions
{
    /// <summary>
    /// Shared helpers the forms call as CommonFunctions.Common (a partial class, so each helper
    /// that callers need can stand in its own file).
    /// </summary>
    public static partial class Common
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// Random text of the given length for unique file names: lower-case letters and digits,
        /// or digits only when letters is false.
        /// </summary>
        public static string CreateRandom(int length, bool letters)
        {
            string characters = letters ? "abcdefghijklmnopqrstuvwxyz0123456789" : "0123456789";
            StringBuilder text = new StringBuilder(length);
            lock (random)
            {
                for (int i = 0; i < length; i++)
                {
                    text.Append(characters[random.Next(characters.Length)]);
                }
            }
            return text.ToString();
        }
    }
}
