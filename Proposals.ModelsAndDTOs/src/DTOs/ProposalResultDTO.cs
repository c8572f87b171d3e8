/*
 * Pairs a list of proposals with a separate total record count, held as Int64.
 */
using System;
using System.Collections.Generic;

namespace Proposals.ModelsAndDTOs.DTOs
{
    public class ProposalResultDTO
    {
        public List<ProposalDTO> Proposals { get; set; }
        public Int64 TotalNumberOfRecords { get; set; }
    }
}
