/*
 * Describes a department by id, name and description, with no member list.
 */
namespace TimeKeeping.ModelsAndDTOs.DTOs
{
    public class DepartmentWithoutUsersDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
