/*
 * Reports for one camera id whether adding it to a zone succeeded, with a message.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class AddCamerasToZoneResultDTO
    {
        public int CameraId { get; set; }
        public bool CameraAddedSuccessfully { get; set; }
        public string Message { get; set; }
    }
}
