/*
 * Defines id-and-name pairs for departments, TeamLead, BA and Manager, and a container that groups
 * lists of the last three.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class GetDepartmentResponse
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    public class TeamLead
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    public class BA
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }

    public class TeamLeadBAAndBD
    {
        public List<TeamLead> teamLead { get; set; }

        /// <summary>
        /// The property named bdm is typed as a list of BA entries.
        /// </summary>
        public List<BA> bdm { get; set; }

        public List<Manager> manager { get; set; }
    }

    public class Manager
    {
        public string Id { get; set; }

        public string Name { get; set; }
    }
}
