/*
 * Defines a proposal status by name, company and active flag, along with the inherited
 * authorization code.
 */
namespace Proposals.ModelsAndDTOs.Models
{
    public class ProposalStatusRequestModel : BaseModel
    {
        public string Name { get; set; }
        public int CompanyId { get; set; }
        public bool IsActive { get; set; }
    }
}
