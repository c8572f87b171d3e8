/*
 * Reports an uploaded file's name, MIME type and stored location.
 */
namespace Proposals.ModelsAndDTOs.Models
{
    public class FileUploadResult
    {
        public string FileName { get; set; }
        public string MimeType { get; set; }
        public string FileLocation { get; set; }
    }
}
