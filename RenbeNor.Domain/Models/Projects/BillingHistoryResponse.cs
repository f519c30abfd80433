/*
 * Defines response shapes: dated billing-hour points, people per department grouped by role, and
 * application domains wrapped with a message list.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class BillingHistoryResponse
    {
        public DateTime date { get; set; }
        public double billingHours { get; set; }
    }
    /// <summary>
    /// BdmDepartments, ManagerDepartments and TeamLeadDepartments share the same three string
    /// fields but are separate types, so a list of one cannot be assigned to another.
    /// </summary>
    public class BdmDepartments
    {
        public string department { get; set; }
        public string id { get; set; }
        public string name { get; set; }
    }
    public class ManagerDepartments
    {
        public string department { get; set; }
        public string id { get; set; }
        public string name { get; set; }
    }
    public class AllDepartmentAssignedPersons
    {
        public string department { get; set; }
        public List<ManagerDepartments> manager { get; set; }
        public List<TeamLeadDepartments> teamLead { get; set; }
        public List<BdmDepartments> bdm {  get; set; }
    }
    public class TeamLeadDepartments
    {
        public string department { get; set; }
        public string id { get; set; }
        public string name { get; set; }

    }
    public class ProjectApplicationDomain
    {
        public int id { get; set; }
        public string domainType { get; set; }
    }
    /// <summary>
    /// message is a list of untyped objects, so its entries can be any value.
    /// </summary>
    public class ProjectApplicationDomainResponse
    {
        public List<object> message { get; set; }
        public List<ProjectApplicationDomain> model { get; set; }
    }
}
