/*
 * Holds the same six fields as CameraDetailsDTO, TargetZoneId included, keeping the zone as a
 * plain id rather than a zone object.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class CameraDetailsWithoutZoneDTO
    {
        public int CameraId { get; set; }
        public string CameraUrl { get; set; }
        public string CameraUsername { get; set; }
        public string CameraPassword { get; set; }
        public string CameraName { get; set; }
        public int TargetZoneId { get; set; }        
    }
}
