/*
 * Both values are static, so they are shared by every caller in the process rather than held per
 * user.
 */
namespace RenbeNor.Domain.Models.Constant
{
    public class Utility
    {
        public static int DepartmentId { get; set; }
        public static string ManagerId { get; set; }
    }
}
