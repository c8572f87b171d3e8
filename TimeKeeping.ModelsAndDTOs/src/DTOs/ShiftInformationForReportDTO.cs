namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    /// <summary>
    /// One shift as listed on a page of the shift report.
    /// </summary>
    public class ShiftInformationForReportDTO
    {
    }
}
