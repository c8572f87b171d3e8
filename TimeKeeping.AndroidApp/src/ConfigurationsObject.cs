/*
 * Holds the device configuration that ConfigurationSettingsFragment reads from and writes to its
 * encrypted file as JSON, and the property names are the JSON keys Json.NET uses.
 */
namespace TimeKeeping.AndroidApp
{
    public class ConfigurationsObject
    {
        public string ServerBaseURL { get; set; }
        public string ServerProposalBaseURL { get; set; }
        public string DeviceGuid { get; set; }
        public string Base64SharedKey { get; set; }
        public string Base64SharedIV { get; set; }
        public string CompanyId { get; set; }
        public string StatusId { get; set; }
        public string ZoneId { get; set; }
        /// <summary>
        /// The four int properties come from Convert.ToInt32 on save, while the other text values,
        /// CompanyId included, are stored as typed.
        /// </summary>
        public int MinLengthOfUserAuthorizationCode { get; set; }
        public int MaximumGoodMorningHour { get; set; }
        public int MaximumGoodDayHour { get; set; }
        public int MaximumGoodEveningHour { get; set; }
        public bool EnableProposals { get; set; }
        public string DeviceId { get; set; }

        // langauge in which the app will disaply info to the user
        public string DeviceLanguage { get; set; }
    }
}
