/*
 * Groups proposal ids by status name for one authorization code and company id.
 */
using System;
using System.Collections.Generic;


namespace Proposals.ModelsAndDTOs.DTOs
{
    public class ProposalsUserStatsResponseDTO
    {
        public Int64 UserAuhtorizationCode { get; set; }
        public int CompanyId { get; set; }
        public List<StatusAndProposalIdsDTO> StatusesAndProposalIds { get; set; }
    }
}
