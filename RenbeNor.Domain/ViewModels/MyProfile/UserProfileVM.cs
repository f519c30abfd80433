/*
 * Groups the data for a user's profile page: the editable ProfileVM, badges, tools, worked
 * projects and the dropdown lists for technologies, managers, projects, designations and
 * departments. The constructor sets every property except UserWorkedProjects to a fresh empty
 * object or list.
 */
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels.Profile;

namespace RenbeNor.Domain.ViewModels.MyProfile
{
    public class UserProfileVM
    {
        public UserProfileVM()
        {
            UserProfiles = new UserProfiles();
            UserBadges = new List<UserBadge>();
            UserTools = new List<UserTool>();
            UserWorkedProject = new UserWorkedProject();
            // UserWorkedProject and UpdateWorkedProject are separate instances, as are UserTool
            // and UpdateUserTool, so the add and update forms each edit their own object.
            UpdateWorkedProject = new UserWorkedProject();
            UserProfile = new ProfileVM();
            UserTool = new UserTool();
            getEmployeeStatus = new List<GetEmployeeStatus>();
            UpdateUserTool = new UserTool();
            Technologies = new List<SelectList>();
            MangerList = new List<SelectListManger>();
            Projects = new List<Models.Projects.ProjectAssignedDetail>();
            Designations = new List<DesignationModel>();
            Departments = new List<DepartmentModel>();
            UserWorked = new List<UserWorkedProject>();
            Skills = new List<string>();
        }

        public UserProfiles UserProfiles { get; set; }
        public List<UserBadge> UserBadges { get; set; }
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned, unlike UserWorked of the
        /// same type.
        /// </summary>
        public List<UserWorkedProject>? UserWorkedProjects { get; set; }
        public List<UserTool> UserTools { get; set; }
        public UserWorkedProject UserWorkedProject { get; set; }
        public List<UserWorkedProject> UserWorked { get; set; }
        public UserWorkedProject UpdateWorkedProject { get; set; }
        public ProfileVM UserProfile { get; set; }
        public UserTool UserTool { get; set; }
        public UserTool UpdateUserTool { get; set; }
        public List<SelectList> Technologies { get; set; }
        public List<SelectListManger> MangerList { get; set; }
        public List<Models.Projects.ProjectAssignedDetail> Projects { get; set; }
        public List<DesignationModel> Designations { get; set; }
        public List<DepartmentModel> Departments { get; set; }
        public List<GetEmployeeStatus> getEmployeeStatus { get; set; }
        /// <summary>
        /// The initializer runs first and the constructor then assigns another empty list, so a new
        /// instance always starts with an empty Skills list.
        /// </summary>
        public List<string> Skills { get; set; } = new List<string>();
    }
}
