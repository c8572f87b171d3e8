/*
 * Carries a camera's id, URL, login credentials, display name and the id of the zone it targets.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class CameraDetailsDTO
    {
        public int CameraId { get; set; }
        public string CameraUrl { get; set; }
        public string CameraUsername { get; set; }
        public string CameraPassword { get; set; }
        public string CameraName { get; set; }
        public int TargetZoneId { get; set; }        
    }
}
