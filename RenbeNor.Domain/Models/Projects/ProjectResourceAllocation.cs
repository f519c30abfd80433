namespace RenbeNor.Domain.Models.Projects
{
    /// <summary>
    /// A person allocated to a project in a role: the row ProjectDetail's resource filter matches on
    /// role, resource name, technology and interaction type.
    /// </summary>
    public class ProjectResourceAllocation
    {
        public string RoleName { get; set; }
        public string ResourceName { get; set; }
        public string Technology { get; set; }
        public string InteractionType { get; set; }
    }
}
