/*
 * UserStatusDTO without the NextPossibleStates string: id, description and start-shift flag.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class UserStatusWithoutNextStatesDTO
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public bool IsStartShift { get; set; }
    }
}
