/*
 * Bundles a status id, a date, a reason for the status change and a company id with the inherited
 * authorization code.
 */
using Proposals.ModelsAndDTOs.Models;
using System;


namespace Proposals.ModelsAndDTOs.DTOs
{
    public class InformationForUpdateProposal : BaseModel
    {
        public Int16 StatusId { get; set; }
        public DateTime Date { get; set; }
        public string ReasonForChangeStatus { get; set; }
        public int CompanyId { get; set; }
    }
}
