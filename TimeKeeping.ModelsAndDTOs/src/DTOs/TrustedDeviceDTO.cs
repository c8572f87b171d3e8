/*
 * Describes a device registered to one company: its GUID string, name, description, extra JSON,
 * logo location, three free-text info fields, and a shared key and IV held as Base64 strings.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class TrustedDeviceDTO
    {
        public int Id { get; set; }
        public string DeviceGuid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string OtherInformationAsJson { get; set; }
        public int CompanyId { get; set; }
        public string Base64SharedKey { get; set; }
        public string Base64SharedIV { get; set; }
        public string LogoLocation { get; set; }
        public string PrimaryExtraInfo { get; set; }
        public string SecondaryExtraInfo { get; set; }
        public string TertiaryExtraInfo { get; set; }
    }
}
