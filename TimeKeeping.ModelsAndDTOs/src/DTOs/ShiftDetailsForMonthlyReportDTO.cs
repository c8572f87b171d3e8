/*
 * One shift in a monthly report, keyed by ShiftId; besides the full start and end dates it carries
 * start and end times and break and work totals already formatted as strings, plus a Color string.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class ShiftDetailsForMonthlyReportDTO
    {
        public long ShiftId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string StartHourAndMinute { get; set; }
        public string EndHourAndMinute { get; set; }
        public string TotalBreakTimeInHoursAndMinutes { get; set; }
        public string TotalWorkTimeInHoursAndMinutes { get; set; }
        public string TotalWorkTimeWithoutBreakInHoursAndMinutes { get; set; }
        public string Color { get; set; }
    }
}
