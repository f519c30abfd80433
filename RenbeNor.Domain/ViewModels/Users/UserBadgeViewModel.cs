/*
 * One badge awarded to an employee as EmployeeProfileDto.userBadges lists it: the badge, when it
 * was received, and who submitted it.
 */
namespace RenbeNor.Domain.ViewModels.Users
{
    public class UserBadgeViewModel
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
