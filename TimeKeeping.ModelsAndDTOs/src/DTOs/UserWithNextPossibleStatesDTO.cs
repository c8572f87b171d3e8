/*
 * Describes a user with names and code, department and working location, notification flags,
 * whether an explanation for an unclosed shift is owed, standard hours, current shift,
 * double-shift flag, active flag, current status and the statuses they may move to.
 */
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class UserWithNextPossibleStatesDTO
    {
        public int Id { get; set; }
        public long UserAuthorizationCode { get; set; }
        public string Firstname { get; set; }
        public string Middlename { get; set; }
        public string Lastname { get; set; }
        public int DepartmentId { get; set; }
        public int WorkingLocationId { get; set; }
        public bool HasNotifications { get; set; }
        /// <summary>
        /// A single string, not a list; its format is set by whoever fills it.
        /// </summary>
        public string NotificationIds { get; set; }
        public bool MustProvideExplanationForNotClosingShift { get; set; }
        public decimal StandardHours { get; set; }
        public long ShiftId { get; set; }
        public bool NextShiftIsDoubleShift { get; set; }
        /// <summary>
        /// UserStatusId and UserStatus both describe the current status, and nothing here keeps
        /// them in step.
        /// </summary>
        public int UserStatusId { get; set; }
        public UserStatusWithoutNextStatesDTO UserStatus { get; set; }
        public List<UserStatusWithoutNextStatesDTO> NextPossibleStatuses { get; set; }
        public bool IsActive { get; set; }
    }
}
