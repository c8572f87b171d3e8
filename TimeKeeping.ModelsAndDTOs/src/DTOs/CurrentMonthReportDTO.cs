/*
 * Wraps a current-month report as a list of CurrentMonthReportItemDTO rows; Items stays null until
 * assigned.
 */
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class CurrentMonthReportDTO
    {
        public List<CurrentMonthReportItemDTO> Items { get; set; }
    }
}
