using System.Text;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Compares phone numbers written in different formats.
    /// </summary>
    public static class PhoneMatchHelper
    {
        /// <summary>
        /// Keeps only the digits of a number.
        /// </summary>
        public static string StripNonDigits(string number)
        {
            StringBuilder sb = new StringBuilder();
            if (number != null)
            {
                foreach (char c in number)
                {
                    if (c >= '0' && c <= '9')
                    {
                        sb.Append(c);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Tells whether a stored number is the caller's: digits only on both sides, the whole numbers
        /// when exactMatch is set, otherwise their last maxCompareLength digits.
        /// </summary>
        public static bool TelephoneMatches(string callerNumber, string storedNumber, bool exactMatch, int maxCompareLength)
        {
            string caller = StripNonDigits(callerNumber);
            string stored = StripNonDigits(storedNumber);
            if (stored.Length == 0 || caller.Length == 0)
            {
                return false;
            }
            if (exactMatch)
            {
                return caller == stored;
            }
            return lastDigits(caller, maxCompareLength) == lastDigits(stored, maxCompareLength);
        }

        private static string lastDigits(string digits, int count)
        {
            return digits.Length > count ? digits.Substring(digits.Length - count) : digits;
        }
    }
}
