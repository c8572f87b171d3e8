/*
 * Returns a camera id with a message about the operation.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.CameraModels
{
    public class CameraDetailsResponse
    {
        public int CameraId { get; set; }
        public string Message { get; set; }
    }
}
