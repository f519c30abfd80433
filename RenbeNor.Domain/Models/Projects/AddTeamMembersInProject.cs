/*
 * Pairs lists of project ids and employee ids with a single integer id.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class AddTeamMembersInProject
    {
        public int Id { get; set; }
        public List<int> projectId { get; set; }
        public List<string> employeeId { get; set; }
    }
}
