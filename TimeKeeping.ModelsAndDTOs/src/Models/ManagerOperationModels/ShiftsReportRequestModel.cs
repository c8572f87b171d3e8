/*
 * Paged and sorted shift report query: a date range, page size and index, a property name to order
 * by with an ascending flag, employee codes, a Display flag, a company and the inherited manager
 * code.
 */
using System;
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.Models.ManagerOperationModels
{
    public class ShiftsReportRequestModel : ManagerBaseModel
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int PageSize { get; set; }
        public int PageIndex { get; set; }
        public string PropertyNameToOrderBy { get; set; }
        public bool AscendingOrder { get; set; }
        public List<long> UserAuthorizationCodes { get; set; }
        public bool Display { get; set; }
        public int CompanyId { get; set; }
    }
}
