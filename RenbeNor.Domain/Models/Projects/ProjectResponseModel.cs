/*
 * Wraps a list of modules, and pairs a total count with a list of project models.
 */
namespace RenbeNor.Domain.Models.Projects

{
    public class ResponseProjectModule
    {
        public List<ProjectModule> ProjectModules { get; set; }
    }

    public class ProjectResponseModel
    {
        public int TotalCount { get; set; }

        public List<ProjectModel> Results { get; set; }
    }
}
