/*
 * Bundles one project's employee work entries, project data, modules, billing rows, view fields
 * and assigned entries into one response.
 */
#pragma warning disable
namespace RenbeNor.Domain.Models.Projects
{
    public class ProjectDeatilReponseModel
    {
        /// <summary>
        /// EmployeeDetails has no initializer and starts null, while every other member below
        /// starts as an empty list or a new object.
        /// </summary>
        public List<EmployeeDetails> EmployeeDetails { get; set; }
        public ProjectModel ProjectModels { get; set; } = new ProjectModel();

        public List<ModuleDetails> ModuleDetails { get; set; } = new List<ModuleDetails>();
        
        public List<BillingDetails> BillingDetails { get; set; } = new List<BillingDetails>();
      
        public ProjectViewModel ProjectViewModel { get; set; } = new ProjectViewModel();

        public List<ProjectAssignedDetail> projectAssignedDetails { get; set; } = new List<ProjectAssignedDetail>();
        
    }
    public class ProjectAssignedDetail
    {
        public int Id { get; set; }
        public string Name { get; set; }

        public int Isbilling { get; set; }

  
    }
}
