/*
 * Describes one shift in full: whose it is, start and end, double-shift flag, break time, the
 * start and end snapshot strings and the user activities tied to it.
 */
using System;
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class FullShiftDetailsDTO
    {
        public long Id { get; set; }
        public long UserAuthorizationCode { get; set; }
        public string ReasonForNotClosingShift { get; set; }
        public bool IsDoubleShift { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Break time is a decimal here, unlike the hours-and-minutes strings used in the report
        /// DTOs.
        /// </summary>
        public decimal TotalBreakTime { get; set; }
        public string StartShiftFrontSnapshot { get; set; }
        public string EndShiftFrontSnapshot { get; set; }
        /// <summary>
        /// No constructor creates this list, so it is null until assigned.
        /// </summary>
        public List<UserActivityDTO> AssociatedUserActivities { get; set; }
    }
}
