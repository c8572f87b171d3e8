namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    /// <summary>
    /// One entry of the monthly report.
    /// </summary>
    public class CurrentMonthReportItemDTO
    {
    }
}
