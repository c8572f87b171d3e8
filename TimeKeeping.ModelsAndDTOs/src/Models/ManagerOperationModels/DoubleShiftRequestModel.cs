/*
 * Names an employee by code and a company for a double-shift request, plus the inherited manager
 * code.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class DoubleShiftRequestModel : ManagerBaseModel
    {
        public long UserAuthorizationCode { get; set; }
        public int CompanyId { get; set; }
    }
}
