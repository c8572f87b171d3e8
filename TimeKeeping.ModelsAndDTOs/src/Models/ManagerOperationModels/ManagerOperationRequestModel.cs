/*
 * A manager's request to set one employee's status: the new status id, when it happened, the shift
 * id and the company.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class ManagerOperationRequestModel : ManagerBaseModel
    {
        public long UserAuthorizationCode { get; set; }
        public int CompanyId { get; set; }
        public int NewUserStatusId { get; set; }
        public DateTime OccuranceDate { get; set; }
        public long ShiftId { get; set; }
    }
}
