namespace TimeKeeping.ModelsAndDTOs.Models
{
    /// <summary>
    /// Points to a file on the server by path.
    /// </summary>
    public class FilePathRequestModel
    {
        public string FilePath { get; set; }
        /// <summary>
        /// Tells the receiver whether the file is sent as an attachment.
        /// </summary>
        public bool WithAttachment { get; set; }
    }
}

namespace TimeKeeping.ModelsAndDTOs.Models
{
    /// <summary>
    /// Description of the uploaded file
    /// </summary>
    public class FileUploadResult
    {
        /// <summary>
        /// Name of the uploaded file
        /// </summary>
        public string FileName { get; set; }

        /// <summary>
        /// MIME type of the uploaded file
        /// </summary>
        public string MimeType { get; set; }

        /// <summary>
        /// Path to where the uploaded file is currently located.
        /// </summary>
        public string FileLocation { get; set; }
    }
}
