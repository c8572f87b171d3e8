/*
 * One recorded activity of a user: when it happened, in which zone, the status it set, the shift
 * it belongs to, who updated it, and snapshot strings with the folder path they sit in.
 */
using System;
using System.Collections.Generic;

namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class UserActivityDTO
    {
        public long Id { get; set; }
        public long UserAuthorizationCode { get; set; }
        public DateTime OccuranceDate { get; set; }
        public ZoneWihtoutCameraDetailsDTO Zone { get; set; }
        public UserStatusWithoutNextStatesDTO UserStatus { get; set; }
        public string PathToSnapshotsFolder { get; set; }
        public List<string> Snapshots { get; set; }
        public string UpdatedBy { get; set; }
        public long ShiftId { get; set; }
    }
}
