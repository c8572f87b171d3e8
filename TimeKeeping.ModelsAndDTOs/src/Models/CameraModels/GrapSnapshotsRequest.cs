/*
 * Holds a user code as a string, not a long, and a zone id.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.CameraModels
{
    public class GrapSnapshotsRequest
    {
        public string UserCode { get; set; }
        public int ZoneId { get; set; }
    }
}
