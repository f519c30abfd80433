/*
 * View model for team and project assignment settings. It holds the employee, team lead, project,
 * BA and project team lead lists, filtered and selected versions of them, and the chosen team
 * lead. The constructor gives each of the fifteen properties its own new instance, so none starts
 * null and no two share a list. The nested classes carry assignment requests, their success and
 * failure outcomes, lead lookups, project member rows and badge parameters.
 */
using RenbeNor.Domain.Common;

namespace RenbeNor.Domain.ViewModels
{
    public class SettingVM
    {
        public SettingVM()
        {
            EmployeeList = new List<ListItemModel>();
            FilteredEmployeeList = new List<ListItemModel>();
            TeamLeadList = new List<ListItemModel>();
            SelectedTL = new ListItemModel();
            TeamLeaderAssignedMemberList = new List<ListItemModel>();
            ProjectsList = new List<ListItemModel>();
            BAList = new List<ListItemModel>();
            ProjectTeamLeadList = new List<ListItemModel>();
            ProjectAssignedMemberList = new List<ListItemModel>();
            FilteredProjectsList = new List<ListItemModel>();
            FilteredBAList = new List<ListItemModel>();
            FilteredProjectTeamLeadList = new List<ListItemModel>();
            SelectedEmployees = new List<ListItemModel>();
            NewProjectAssignedMemberList = new List<ListItemModel>();
            SelectedEmployeeList = new List<ListItemModel>();
        }
        /// <summary>
        /// Filtered and selected lists are separate instances from their source lists, so filtering
        /// or selecting changes nothing in EmployeeList, ProjectsList and the like unless code
        /// copies items back.
        /// </summary>
        public ListItemModel SelectedTL { get; set; }
        public List<ListItemModel> SelectedEmployees { get; set; }
        public List<ListItemModel> EmployeeList { get; set; }
        public List<ListItemModel> FilteredEmployeeList { get; set; }
        public List<ListItemModel> SelectedEmployeeList { get; set; }
        public List<ListItemModel> TeamLeadList { get; set; }
        public List<ListItemModel> TeamLeaderAssignedMemberList { get; set; }
        public List<ListItemModel> ProjectsList { get; set; }
        public List<ListItemModel> FilteredProjectsList { get; set; }
        public List<ListItemModel> BAList { get; set; }
        public List<ListItemModel> FilteredBAList { get; set; }
        public List<ListItemModel> ProjectTeamLeadList { get; set; }
        public List<ListItemModel> FilteredProjectTeamLeadList { get; set; }
        public List<ListItemModel> ProjectAssignedMemberList { get; set; }
        public List<ListItemModel> NewProjectAssignedMemberList { get; set; }


        /// <summary>
        /// Assigns several employees to one team leader under one team admin. Unlike
        /// AddTeamMemberInProject, EmployeeId is not initialized, so it is null until set.
        /// </summary>
        public class AddTeamMemberToTeam
        {
            public string TeamLeaderId { get; set; }
            public string TeamAdminId { get; set; }
            public List<string> EmployeeId { get; set; }
        }

        public class AssignedEmployee
        {
            public string Id { get; set; }
            public string Name { get; set; }
            public string EmployeeNumber { get; set; }
        }

        /// <summary>
        /// Both id lists start empty rather than null. Nothing in this type links ProjectId entries
        /// to EmployeeId entries by position.
        /// </summary>
        public class AddTeamMemberInProject
        {
            public AddTeamMemberInProject()
            {
                ProjectId = new List<string>();
                EmployeeId = new List<string>();
            }
            public List<string> ProjectId { get; set; }
            public List<string> EmployeeId { get; set; }
        }

        /// <summary>
        /// AssignTeamResponse and AssignProjectResponse both use the same Success and Failure
        /// types, so project results are also expressed in teamLeaderId, teamAdminId and employeeId
        /// fields.
        /// </summary>
        public class AssignTeamResponse
        {
            /// <summary>
            /// Both lists stay null when not set.
            /// </summary>
            public List<Success> Success { get; set; }
            public List<Failure> Failure { get; set; }
        }

        public class Failure
        {
            public int id { get; set; }
            public string teamLeaderId { get; set; }
            public string teamAdminId { get; set; }
            public string employeeId { get; set; }
            public string reason { get; set; }
        }

        /// <summary>
        /// Same fields as Failure except reason, which is typed object rather than string here and
        /// so can hold any deserialized value, including null.
        /// </summary>
        public class Success
        {
            public int id { get; set; }
            public string teamLeaderId { get; set; }
            public string teamAdminId { get; set; }
            public string employeeId { get; set; }
            public object reason { get; set; }
        }

        public class AssignProjectResponse
        {
            public List<Success> Success { get; set; }
            public List<Failure> Failure { get; set; }
        }

        public class TeamLead
        {
            public string id { get; set; }
            public string name { get; set; }
        }

        public class BDM
        {
            public string id { get; set; }
            public string name { get; set; }
        }

        /// <summary>
        /// teamLead and bdm are lists of id and name pairs. TeamLead and BDM have the same members
        /// but are separate types.
        /// </summary>
        public class BAandTLResponseModel
        {
            public List<TeamLead> teamLead { get; set; }
            public List<BDM> bdm { get; set; }
        }

        public class GetTeamMembersInProject
        {
            public string fullName { get; set; }
            public string employeeId { get; set; }
        }

        /// <summary>
        /// Month, Year and DepartmentId are plain ints with no range checks, and they default to 0.
        /// </summary>
        public class AssignBadge
        {
            public int Month { get; set; }
            public int Year { get; set; }
            public int DepartmentId { get; set; }
        }
    }
}
