/*
 * Carries a comment's author names, text and creation time, with the same fields as CommentDTO.
 */
using System;

namespace Proposals.ModelsAndDTOs.Models
{
    public class CommentRequestModel
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Content { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
