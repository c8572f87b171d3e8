/*
 * Carries one comment with its author's first and last name, its text and its creation time.
 */
using System;


namespace Proposals.ModelsAndDTOs.DTOs
{
    public class CommentDTO
    {
        public string Firstname { get; set; }
        public string Lastname { get; set; }
        public string Content { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
