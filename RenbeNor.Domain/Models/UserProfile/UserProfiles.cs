/*
 * Two profile shapes: the signed-in user's own record, which Helper.userProfileDetails holds, and
 * a badge awarded to a user.
 */
namespace RenbeNor.Domain.Models.UserProfile
{
    /// <summary>
    /// The signed-in user's own record as UserProfile/GetUserDetails returns it.
    /// </summary>
    public class UserProfiles
    {
        public string Id { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public string EmployeeNumber { get; set; }
        public string DepartmentId { get; set; }
        public string DepartmentName { get; set; }
        public string Designation { get; set; }
        public string Address { get; set; }
        public string Skills { get; set; }
        public string ProfileImage { get; set; }
        public string SkypeMail { get; set; }
        /// <summary>
        /// JoiningDate and ExperienceOnJoining are nullable, so a null value in the response is
        /// accepted instead of failing deserialization.
        /// </summary>
        public DateTime? JoiningDate { get; set; }
        public int? ExperienceOnJoining { get; set; }
        public string Manager { get; set; }
        public int IsActive { get; set; }
        /// <summary>
        /// Lowercase like Helper's static canEditStatus; EmployeeProfileDto and
        /// UpdateEmployeeByManager spell it CanEditStatus.
        /// </summary>
        public bool canEditStatus { get; set; }
    }

    /// <summary>
    /// Same members as UserBadgeViewModel, which EmployeeProfileDto.userBadges uses.
    /// </summary>
    public class UserBadge
    {
        public int Id { get; set; }
        public int BadgeId { get; set; }
        public string BadgeName { get; set; }
        public string BadgeImage { get; set; }
        public string BadgeDescription { get; set; }
        public DateTime DateReceived { get; set; }
        public string SubmittedBy { get; set; }
        public string SubmittedByName { get; set; }
    }
}
