/*
 * Pairs an integer status code with a response text.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.CameraModels
{
    public class GrapSnapshotsResponse
    {
        public int StatusCode { get; set; }
        public string Response { get; set; }

        /// <summary>
        /// As the only constructor, it forces every instance to be created with both values set.
        /// </summary>
        public GrapSnapshotsResponse(int statusCode, string responseMessage)
        {
            StatusCode = statusCode;
            Response = responseMessage;
        }
    }
}
