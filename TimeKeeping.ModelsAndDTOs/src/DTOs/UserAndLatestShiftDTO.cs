/*
 * Links a user's code and department to their latest shift's id, start time and double-shift flag,
 * their current status with next states, and a double-shift call flag.
 */
using System;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class UserAndLatestShiftDTO
    {
        public long UserAuthorizationCode { get; set; }
        public bool UserIsCalledForDoubleShift { get; set; }
        public long LatestShiftId { get; set; }
        public DateTime LatestShiftStartTime { get; set; }
        public UserStatusDTO CurrentUserStatus { get; set; }
        public bool LatestShiftIsDoubleShift { get; set; }
        public int DepartmentId { get; set; }
    }
}
