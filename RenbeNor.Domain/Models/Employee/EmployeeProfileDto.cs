/*
 * One employee's full profile as received, with badges, awards, projects and tools as nested
 * lists; RegisterMappingProfile maps it onto UpdateEmployeeByManager, where Department, RoleName,
 * Manager, ProfileImage and the lists have no counterpart.
 */
using RenbeNor.Domain.ViewModels.Users;

namespace RenbeNor.Domain.Models.Employee
{
    /// <summary>
    /// An employee's profile as Employee/GetEmployeeProfileDetails returns it.
    /// </summary>
    public class EmployeeProfileDto
    {
        public string EmployeeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string EmployeeNumber { get; set; }
        public string Department { get; set; }
        /// <summary>
        /// Text here, while UpdateEmployeeByManager holds DepartmentId as an int, so mapping
        /// converts the string to a number.
        /// </summary>
        public string DepartmentId { get; set; }
        public DateTime JoiningDate { get; set; }
        public string Designation { get; set; }
        public string RoleName { get; set; }
        public string Address { get; set; }
        public string Skills { get; set; }
        public string ProfileImage { get; set; }
        public string SkypeMail { get; set; }
        /// <summary>
        /// Nullable, and named the same lowercase way on UpdateEmployeeByManager so the map pairs
        /// them.
        /// </summary>
        public int? experienceOnJoining { get; set; }
        public int IsActive { get; set; }
        public bool CanEditStatus { get; set; }
        public string TeamAdminId { get; set; }
        public string Manager { get; set; }
        public List<UserBadgeViewModel> userBadges { get; set; }
        public List<AwardListViewModel> AwardList { get; set; }
        public List<EmployeeProjectsViewModel> Projects { get; set; }
        public List<EmployeeToolsViewModel> UserTools { get; set; }
    }
}
