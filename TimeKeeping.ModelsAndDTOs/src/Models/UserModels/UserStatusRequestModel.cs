/*
 * Filters users by working location and a list of department ids, with a flag to include inactive
 * users.
 */
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.Models.UserModels
{
    public class UserStatusRequestModel : BaseModel
    {
        public int WorkingLocationId { get; set; }
        public List<int> DepartmentIds { get; set; }
        public bool IncludeInactive { get; set; }
    }
}
