/*
 * Names one status and lists the ids of the proposals under it.
 */
using System.Collections.Generic;


namespace Proposals.ModelsAndDTOs.DTOs
{
    public class StatusAndProposalIdsDTO
    {
        public string StatusName { get; set; }
        public List<int> ProposalIds { get; set; }
    }
}
