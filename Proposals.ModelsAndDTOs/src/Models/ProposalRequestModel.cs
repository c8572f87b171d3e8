/*
 * Carries a proposal's fields in a request; unlike ProposalDTO it has no comments, status object
 * or reason.
 */
using System;

namespace Proposals.ModelsAndDTOs.Models
{
    public class ProposalRequestModel
    {
        public int Id { get; set; }
        public string CurrentSituation { get; set; }
        public string Content { get; set; }
        public string ProposalUrl { get; set; }
        public string ImagePath { get; set; }
        public Int64 UserAuthorizationCode { get; set; }
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// This is not nullable, so a delay date that is never set stays DateTime.MinValue.
        /// </summary>
        public DateTime DelayDate { get; set; }
        public Int16 StatusId { get; set; }
        public int CompanyId { get; set; }
    }
}
