/*
 * A reduced TrustedDeviceDTO holding only the id, device GUID and the Base64 key and IV.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class TrustedDeviceIdKeyAndGuidDTO
    {
        public int Id { get; set; }
        public string DeviceGuid { get; set; }
        public string Base64Key { get; set; }
        public string Base64IV { get; set; }
    }
}
