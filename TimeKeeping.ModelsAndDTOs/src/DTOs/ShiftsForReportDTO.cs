/*
 * Holds a list of report shifts and a separate TotalRecords count, which need not equal the list's
 * length.
 */
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class ShiftsForReportDTO
    {
        /// <summary>
        /// Starts Shifts as an empty list so a new instance can be added to without a null check.
        /// </summary>
        public ShiftsForReportDTO()
        {
            Shifts = new List<ShiftInformationForReportDTO>();
        }
        public int TotalRecords { get; set; }
        public List<ShiftInformationForReportDTO> Shifts { get; set; }
    }

}
