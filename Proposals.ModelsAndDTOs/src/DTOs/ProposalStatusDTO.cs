using System;

namespace Proposals.ModelsAndDTOs.DTOs
{
    /// <summary>
    /// Proposal status as the server returns it; Name is the text shown to the user.
    /// </summary>
    public class ProposalStatusDTO
    {
        public Int16 Id { get; set; }
        public string Name { get; set; }
    }
}
