/*
 * One shift row inside EmployeeSituationDTO.Shifts: start and end, double-shift flag, who closed
 * it and a manager code, any reason it was left open, and time totals already formatted as text.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class ShiftDetailsForEmployeesSituationDTO
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public bool IsDoubleShift { get; set; }
        public string ClosedBy { get; set; }
        public long ManagerAuthorizationCode { get; set; }
        public string ReasonForNotClosingShift { get; set; }
        public string TotalWorkTimeWithoutBreakInHoursAndMinutes { get; set; }
        public string TotalBreakTimeInHoursAndMinutes { get; set; }
        public string TotalWorkTimeInHoursAndMinutes { get; set; }
    }
}
