/*
 * Identifies a user by authorization code and company id for a proposal lookup.
 */
using System;

namespace Proposals.ModelsAndDTOs.DTOs
{
    public class RequestModelForGetProposalsByAuthCodeDTO
    {
        public Int64 UserAuthorizationCode { get; set; }
        public int CompanyId { get; set; }
    }
}
