/*
 * Describes a device by its GUID string, name, description, extra JSON text and company, with a
 * shared key and IV stored as Base64 text.
 */
namespace Proposals.ModelsAndDTOs.DTOs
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
    }
}
