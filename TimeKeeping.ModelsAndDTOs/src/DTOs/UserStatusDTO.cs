/*
 * A status with its allowed next states packed into one string.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class UserStatusDTO
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool IsStartShift { get; set; }
        public string NextPossibleStates { get; set; }
    }
}
