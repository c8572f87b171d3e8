/*
 * Carries a camera's URL, credentials, name, target zone and company, plus the inherited
 * UserAuthorizationCode; it has no camera id.
 */
namespace TimeKeeping.ModelsAndDTOs.Models.CameraModels
{
    public class CameraDetailsModel : BaseModel
    {
        public string CameraUrl { get; set; }
        public string CameraUsername { get; set; }
        public string CameraPassword { get; set; }
        public string CameraName { get; set; }
        public int TargetZoneId { get; set; }
        public int CompanyId { get; set; }
    }
}
