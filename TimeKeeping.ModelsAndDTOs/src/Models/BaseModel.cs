/*
 * Gives every derived request model a UserAuthorizationCode field to fill.
 */
namespace TimeKeeping.ModelsAndDTOs.Models
{
    public class BaseModel
    {
        public long UserAuthorizationCode { get; set; }
    }
}
