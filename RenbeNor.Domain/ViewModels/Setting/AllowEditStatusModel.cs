/*
 * Carries a department, team admin id and an edit-status permission flag.
 */
namespace RenbeNor.Domain.ViewModels.Setting
{
    public class AllowEditStatusModel
    {
        public int DepartmentId { get; set; }
        public string TeamAdminId { get; set; }
        public bool CanEditStatus { get; set; }
    }
}
