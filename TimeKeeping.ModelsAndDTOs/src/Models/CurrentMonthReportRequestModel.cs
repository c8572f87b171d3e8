/*
 * Selects a report by working location, company, month and year as separate integers, and a list
 * of department ids.
 */
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.Models
{
    public class CurrentMonthReportRequestModel
    {
        public int WorkingLocationId { get; set; }
        public int SelectedMonth { get; set; }
        public int SelectedYear { get; set; }
        public List<int> SelectedDepartments { get; set; }
        public int CompanyId { get; set; }
    }
}
