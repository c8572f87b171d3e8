/*
 * Input form of TrustedDeviceDTO without its Id but with the inherited UserAuthorizationCode,
 * carrying the device GUID, name, description, extra JSON, logo location, three extra info strings
 * and the Base64 shared key and IV.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.TrustedDeviceModels
{
    public class TrustedDeviceModel : BaseModel
    {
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
