/*
 * Asks for the situation of the listed employee codes between StartDate and EndDate in one
 * company, under the inherited manager code.
 */
using System;
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class EmployeesSituationRequestModel : ManagerBaseModel
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public List<long> UserAuthorizationCodes { get; set; }
        public int CompanyId { get; set; }
    }
}
