/*
 * Carries a shift id and the explanation text for not closing it.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.UserModels
{
    public class ExplanationForNotClosingShiftRequestModel
    {
        public string ExplanationForNotClosingShift { get; set; }
        public long ShiftId { get; set; }
    }
}
