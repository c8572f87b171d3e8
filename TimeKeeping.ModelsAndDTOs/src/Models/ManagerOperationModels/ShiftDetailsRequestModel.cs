/*
 * Asks, under a manager code, for one shift's details within a company.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class ShiftDetailsRequestModel : ManagerBaseModel
    {
        public long ShiftId { get; set; }
        public int CompanyId { get; set; }
    }
}
