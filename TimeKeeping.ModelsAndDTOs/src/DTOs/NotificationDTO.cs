/*
 * A stored notification: its id and message, addressed to one department within one company.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class NotificationDTO
    {
        public int Id { get; set; }
        public string Message { get; set; }
        public int DepartmentId { get; set; }
        public int CompanyId { get; set; }
    }
}
