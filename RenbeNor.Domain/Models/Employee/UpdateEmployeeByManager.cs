/*
 * The editable subset of an employee profile that a manager sends back, filled by mapping from
 * EmployeeProfileDto.
 */
namespace RenbeNor.Domain.Models.Employee
{
    /// <summary>
    /// What a manager may change on an employee's profile (Employee/UpdateEmployeeProfileDetails).
    /// </summary>
    public class UpdateEmployeeByManager
    {
        public string EmployeeID { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string EmployeeNumber { get; set; }
        public string Designation { get; set; }
        public string Address { get; set; }
        public string Skills { get; set; }
        public string SkypeMail { get; set; }
        public DateTime JoiningDate { get; set; }
        /// <summary>
        /// Nullable, so a profile without a joining experience keeps null instead of zero.
        /// </summary>
        public int? experienceOnJoining { get; set; }
        /// <summary>
        /// An int here, converted from EmployeeProfileDto's string DepartmentId when mapped.
        /// </summary>
        public int DepartmentId { get; set; }
        public string TeamAdminId { get; set; }
        public int IsActive { get; set; }
        public bool CanEditStatus { get; set; }
    }
}
