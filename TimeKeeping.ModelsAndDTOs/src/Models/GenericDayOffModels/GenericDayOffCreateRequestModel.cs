/*
 * Requests a day-off record for one user id on one date, with type and other information as
 * strings.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.Models.GenericDayOffModels
{
    public class GenericDayOffCreateRequestModel : BaseModel
    {
        public int UserId { get; set; }
        public DateTime OccuranceDate { get; set; }
        public string Type { get; set; }
        public string OtherInformation { get; set; }
    }
}
