/*
 * Requests an accounting month from StartDate to EndDate, with public holidays as one string and a
 * lock flag.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.Models.AccountingMonthModels
{
    public class AccountingMonthCreateRequestModel : BaseModel
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string PublicHolidays { get; set; }
        public bool IsLocked { get; set; }
    }
}
