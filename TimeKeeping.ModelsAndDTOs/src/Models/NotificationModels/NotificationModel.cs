/*
 * Input for a new notification with message, target department and company, and no id.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.NotificationModels
{
    public class NotificationModel
    {
        public string Message { get; set; }
        public int DepartmentId { get; set; }
        public int CompanyId { get; set; }
    }
}
