/*
 * Describes a department by id, name and description, with no list of users.
 */
namespace Proposals.ModelsAndDTOs.DTOs
{
    public class DepartmentWithoutUsersDTO
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
