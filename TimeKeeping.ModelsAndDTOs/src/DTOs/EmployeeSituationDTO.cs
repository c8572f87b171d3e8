/*
 * Summarizes one employee, keyed by authorization code, with preformatted text totals for
 * standard, double-shift, break and overall hours plus that employee's shift rows.
 */
using System.Collections.Concurrent;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class EmployeeSituationDTO
    {
        public long UserAuthorizationCode { get; set; }
        public string TotalStandardWorkHoursAndMinutes { get; set; }
        public string TotalDoubleShiftHoursAndMinutes { get; set; }
        public string TotalBreakHoursAndMinutes { get; set; }
        public string TotalHours { get; set; }
        public ConcurrentBag<ShiftDetailsForEmployeesSituationDTO> Shifts { get; set; }

        /// <summary>
        /// Starts Shifts as an empty ConcurrentBag so several threads can add rows without a null
        /// check; the bag keeps no insertion order.
        /// </summary>
        public EmployeeSituationDTO()
        {
            Shifts = new ConcurrentBag<ShiftDetailsForEmployeesSituationDTO>();
        }
    }
}
