/*
 * View model for Upwork profile pages that holds departments, existing profiles, a profile for
 * creation, a profile being edited and profile-type options. The constructor initializes all five
 * properties.
 */
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.UpworkProfile;

namespace RenbeNor.Domain.ViewModels.Upwork
{
    public class UpworkProfileVM
    {
        public UpworkProfileVM()
        {
            Departments = new List<DepartmentModel>();
            UpworkProfiles = new List<UpWorkProfile>();
            // Profile and EditProfile are distinct instances, so changes to one do not reach the
            // other.
            Profile = new UpWorkProfile();
            EditProfile = new UpWorkProfile();
            UpworkProfileTypes = new List<UpworkProfileTypeSelectList>();
        }
        public List<DepartmentModel> Departments { get; set; }
        public List<UpWorkProfile> UpworkProfiles { get; set; }
        public UpWorkProfile Profile { get; set; }
        public UpWorkProfile EditProfile { get; set; }
        public List<UpworkProfileTypeSelectList> UpworkProfileTypes { get; set; }

        /// <summary>
        /// An option with an int Value and a nullable Text label.
        /// </summary>
        public class UpworkProfileTypeSelectList
        {
            public int Value { get; set; }
            public string? Text { get; set; }
        }
    }
}
