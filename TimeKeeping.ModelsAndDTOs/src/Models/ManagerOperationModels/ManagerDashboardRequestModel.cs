/*
 * Manager dashboard query with a date range, listed employee codes, a company and an integer
 * ManagerOperation, plus the inherited manager code.
 */
using System;
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class ManagerDashboardRequestModel : ManagerBaseModel
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int ManagerOperation { get; set; }
        public List<long> UserAuthorizationCodes { get; set; }
        public int CompanyId { get; set; }
    }
}
