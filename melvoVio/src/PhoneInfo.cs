/*
 * Copies an extension's number and a display name out of an IExtensionInfo into read-only fields.
 * Both fields stay empty when the source is null, and each stays empty when its own value is null
 * or empty.
 */
using MyPhonePlugins;

namespace _melvoVio
{
    class PhoneInfo
    {
        internal readonly string Number = "";

        internal readonly string FirstLastName = "";

        internal PhoneInfo(IExtensionInfo iei)
        {
            if (iei == null) return;
            if (!string.IsNullOrEmpty(iei.Number))
            {
                Number = iei.Number;
            }

            // First and last name are joined with one space. Either name alone is used as it is;
            // for example, a last name with no first name gives just that last name.
            if (!string.IsNullOrEmpty(iei.FirstName))
            {
                FirstLastName = iei.FirstName;
                if (!string.IsNullOrEmpty(iei.LastName))
                {
                    FirstLastName = FirstLastName + " " + iei.LastName;
                }
            }
            else if (!string.IsNullOrEmpty(iei.LastName))
            {
                FirstLastName = iei.LastName;
            }
        }
    }
}
