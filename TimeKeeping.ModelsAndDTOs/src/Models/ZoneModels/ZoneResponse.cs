/*
 * Returns a zone id with a message about the operation.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.ZoneModels
{
    public class ZoneResponse
    {
        public int ZoneId { get; set; }
        public string Message { get; set; }
    }
}
