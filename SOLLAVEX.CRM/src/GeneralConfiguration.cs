using System;

namespace SOLLAVEX.CRM
{
    /// <summary>
    /// Stores and exposes general configuration information used by all the CRM connectors.
    /// </summary>
    public class GeneralConfiguration
    {
        #region Constants

        private const int DefaultMaxCompareLength = 7;
        private const int DefaultMinCallerIdLengthForContactDetails = 3;
        private const int DefaultOutboundCallFailureMillisecondsTimeout = 30000;

        #endregion

        #region Static attributes

        /// <summary>
        /// All properties share this instance, and every key lives in the "General" section. Each
        /// property access calls GetValue or SetValue again rather than keeping a copy.
        /// </summary>
        private static ConfigurationManager configurationManager = new ConfigurationManager("3CXCRM.ini");

        #endregion

        #region Static methods

        /// <summary>
        /// Returns defaultValue when the stored text is missing, empty or not a valid Int32, such
        /// as "abc" or "99999999999", so a bad entry never throws to callers.
        /// </summary>
        private static int getIntegerConfigurationValue(string name, int defaultValue)
        {
            string intStr = GeneralConfiguration.configurationManager.GetValue(
                "General", 
                name,
                defaultValue.ToString()
            );
            
            try
            {
                return string.IsNullOrEmpty(intStr) ? defaultValue : Convert.ToInt32(intStr);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        #endregion

        private GeneralConfiguration()
        {
        }

        #region Static properties

        /// <summary>
        /// The length in digits of a portion of a phone number used when searching for a match.
        /// </summary>
        public static int MaxCompareLength
        {
            // No range check: a stored zero or negative value is returned unchanged.
            get { return GeneralConfiguration.getIntegerConfigurationValue("MaxCompareLength", DefaultMaxCompareLength); }
            set { GeneralConfiguration.configurationManager.SetValue("General", "MaxCompareLength", Convert.ToString(value)); }
        }

        /// <summary>
        /// Determines if and when a Contact Details form is shown for an inbound call.
        /// </summary>
        public static ContactDetailsOpenModes ContactDetailsOpenMode
        {
            get
            {
                // Matching is exact and case-sensitive; anything other than "DontShow" or
                // "OnAnswer", including a missing entry, reads as OnRing.
                switch (GeneralConfiguration.configurationManager.GetValue("General", "ContactDetailsOpenMode", "OnRing"))
                {
                    case "DontShow":
                        return ContactDetailsOpenModes.DontShow;
                    case "OnAnswer":
                        return ContactDetailsOpenModes.OnAnswer;
                    default:
                        return ContactDetailsOpenModes.OnRing;
                }
            }
            set
            {
                // A value outside the three named members writes nothing, leaving the stored mode
                // unchanged.
                switch (value)
                {
                    case ContactDetailsOpenModes.DontShow:
                        GeneralConfiguration.configurationManager.SetValue("General", "ContactDetailsOpenMode", "DontShow"); 
                        break;
                    case ContactDetailsOpenModes.OnRing:
                        GeneralConfiguration.configurationManager.SetValue("General", "ContactDetailsOpenMode", "OnRing"); 
                        break;
                    case ContactDetailsOpenModes.OnAnswer:
                        GeneralConfiguration.configurationManager.SetValue("General", "ContactDetailsOpenMode", "OnAnswer"); 
                        break;
                }
            }
        }

        /// <summary>
        /// Determines whether the CRM connector should show contact details only for inbound calls whose Caller Id 
        /// is longer than MinCallerIdLengthForContactDetails digits.
        /// </summary>
        public static bool OnlyShowContactDetailsForLargeNumbers
        {
            // Only the exact text "True" reads as true; "true" or "1" read as false. The other
            // boolean properties follow the same rule.
            get { return GeneralConfiguration.configurationManager.GetValue("General", "OnlyShowContactDetailsForLargeNumbers", "False") == "True"; }
            set { GeneralConfiguration.configurationManager.SetValue("General", "OnlyShowContactDetailsForLargeNumbers", value ? "True" : "False"); }
        }

        /// <summary>
        /// The minimum caller id length for which a contact information is shown.
        /// </summary>
        public static int MinCallerIdLengthForContactDetails
        {
            get { return GeneralConfiguration.getIntegerConfigurationValue(
                "MinCallerIdLengthForContactDetails", 
                DefaultMinCallerIdLengthForContactDetails
            ); }
            set { GeneralConfiguration.configurationManager.SetValue("General", "MinCallerIdLengthForContactDetails", value.ToString()); }
        }
        
        /// <summary>
        /// Determines whether call informations should be stored after the call has finished.
        /// </summary>
        public static bool StoreCallInformation
        {
            // Defaults to true when the entry is missing, yet any stored text other than exactly
            // "True" reads as false.
            get { return GeneralConfiguration.configurationManager.GetValue("General", "StoreCallInformation", "True") == "True"; }
            set { GeneralConfiguration.configurationManager.SetValue("General", "StoreCallInformation", value ? "True" : "False"); }
        }

        /// <summary>
        /// Determines whether a new contact should be created when a contacts with a given phone number is not found.
        /// </summary>
        public static bool CreateContactIfNotFound
        {
            get { return GeneralConfiguration.configurationManager.GetValue("General", "CreateContactIfNotFound", "True") == "True"; }
            set { GeneralConfiguration.configurationManager.SetValue("General", "CreateContactIfNotFound", value ? "True" : "False"); }
        }

        /// <summary>
        /// The amount of time to wait (in milliseconds) before resetting an outbound call in case something went wrong.
        /// </summary>
        public static int OutboundCallFailureMillisecondsTimeout
        {
            get
            {
                // Read-only here; with no entry or an unparsable one, 30000 ms (30 seconds)
                // applies.
                return GeneralConfiguration.getIntegerConfigurationValue(
                    "OutboundCallFailureMillisecondsTimeout",
                    GeneralConfiguration.DefaultOutboundCallFailureMillisecondsTimeout
                );
            }
        }

        /// <summary>
        /// Determines whether debug logging is enabled.
        /// </summary>
        public static bool IsDebugEnabled
        {
            // Read-only, and false unless the entry is exactly "True".
            get { return GeneralConfiguration.configurationManager.GetValue("General", "IsDebugEnabled", "False") == "True"; }
        }

        #endregion
    }
}
