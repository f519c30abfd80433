/*
 * Holds an employee's profile: identity and contact details, department, designation, skills,
 * joining data and summed work figures.
 */
namespace RenbeNor.Domain.Models.Profiles
{
    public class ProfileModel
    {
        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string SkypeMail { get; set; }

        public string? DepartmentId { get; set; }

        /// <summary>
        /// Gets or sets the department name.
        /// </summary>
        public string? DepartmentName { get; set; }

        public string Designation { get; set; }

        public string? Skills { get; set; }

        /// <summary>
        /// The joining date is kept as a string, so its format is whatever the producer supplies,
        /// and no date parsing happens here.
        /// </summary>
        public string joiningDate { get; set; }

        public string PhoneNumber { get; set; }

        public int EmployeeNumber { get; set; }

        public string? Address { get; set; }

        public int? ExperienceOnJoining { get; set; }

        /// <summary>
        /// The hour, project and experience totals are nullable, so null means no value was
        /// supplied, which is distinct from zero.
        /// </summary>
        public decimal? UpworkHours { get; set; }

        public decimal? FixedHours { get; set; }

        public decimal? OfflineHours { get; set; }

        public int? Projects { get; set; }

        public decimal? ExperienceYears { get; set; }

    }
}
