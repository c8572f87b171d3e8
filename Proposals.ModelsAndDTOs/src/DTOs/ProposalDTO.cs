/*
 * Describes one proposal with its text, links, image path, author code, comments, dates, status
 * and company.
 */
using System;
using System.Collections.Generic;


namespace Proposals.ModelsAndDTOs.DTOs
{
    public class ProposalDTO
    {
        public int Id { get; set; }
        public string CurrentSituation { get; set; }
        public string Content { get; set; }
        public string ProposalUrl { get; set; }
        public string ImagePath { get; set; }
        public Int64 UserAuthorizationCode { get; set; }
        /// <summary>
        /// The comments are held as CommentDTO items, each carrying its author's names and creation
        /// time.
        /// </summary>
        public List<CommentDTO> Comments { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// This is nullable, unlike DelayDate in ProposalRequestModel, so a proposal can have no
        /// delay date at all.
        /// </summary>
        public DateTime? DelayDate { get; set; }
        public string ReasonForChangeStatus { get; set; }
        public bool HasAssociatedTicket { get; set; }
        public Int16 StatusId { get; set; }
        public ProposalStatusDTO Status { get; set; }
        public int CompanyId { get; set; }
    }
}
