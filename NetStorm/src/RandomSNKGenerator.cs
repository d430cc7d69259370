/*
 * Builds a code of (int)keyLength characters, each drawn from the 36 upper-case letters and digits
 * by one Random shared by every call. A length of zero or less gives an empty string.
 */
using System;
using System.Text;

namespace NetStorm
{
    /// <summary>
    /// Random serial codes of upper-case letters and digits.
    /// </summary>
    public static class RandomSNKGenerator
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        private static readonly Random objRand = new Random();

        public static string GetSerialKeyAlphaNumaric(SNKeyLength keyLength)
        {
            StringBuilder key = new StringBuilder();
            for (int i = 0; i < (int)keyLength; i++)
            {
                key.Append(Characters[objRand.Next(Characters.Length)]);
            }
            return key.ToString();
        }
    }
}
