/*
 * Carries a project id with a new integer status and an optional department id, plus a separate
 * shape pairing a project id with notes.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class UpdateProjectStatus
    {
        public int projectId { get; set; }
        public int projectStatus { get; set; }
        public int? departmentId { get; set; }
    }

    public class UpdateProjectNotes
    {
        public int projectId { get; set; }
        public string Notes { get; set; }

    }


}
