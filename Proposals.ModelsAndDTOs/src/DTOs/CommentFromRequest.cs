/*
 * Adds comment text to the authorization code inherited from BaseModel.
 */
using Proposals.ModelsAndDTOs.Models;


namespace Proposals.ModelsAndDTOs.DTOs
{
    public class CommentFromRequest : BaseModel
    {
        public string Comments { get; set; }
    }
}
