/*
 * Role names as string constants, so role checks share one spelling; ProjectManager's value
 * contains a space.
 */
namespace RenbeNor.Domain.Common.Roles
{
    public static class UserRoles
    {
        public const string BDM = "BDM";
        public const string ProjectManager = "Project Manager";
        public const string Admin = "Admin";
        public const string HOD = "HOD";
        public const string HR = "HR";
        public const string Employee = "Employee";
    }
}
