/*
 * Carries only the new type string, plus the inherited UserAuthorizationCode.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.GenericDayOffModels
{
    public class GenericDayOffUpdateRequestModel : BaseModel
    {
        public string NewType { get; set; }
    }
}
