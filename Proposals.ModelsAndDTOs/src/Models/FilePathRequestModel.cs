/*
 * Pairs a file path with a flag named WithAttachment.
 */
namespace Proposals.ModelsAndDTOs.Models
{
    public class FilePathRequestModel
    {
        public string FilePath { get; set; }
        public bool WithAttachment { get; set; }
    }
}
