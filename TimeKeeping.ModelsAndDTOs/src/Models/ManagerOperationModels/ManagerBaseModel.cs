/*
 * Base for manager requests, giving each one a ManagerAuthorizationCode.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class ManagerBaseModel
    {
        public long ManagerAuthorizationCode { get; set; }
    }
}
