/*
 * Relative endpoint paths, all under the TeamLeadDashboard route segment, gathered so that each
 * path is written only once.
 */
using RenbeNor.Application.Interfaces.IServices.ITeamLeadDashBoard;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.TeamLeaderDashBoard;

namespace RenbeNor.Infrastructure.Services.TeamLeadDashBoard
{
    /// <summary>
    /// Because these are const, their values are copied at compile time into every assembly that
    /// uses them, so changing a path means rebuilding those callers too.
    /// </summary>
    public static class TeamLeadURLS
    {
        public const string GetTeamsProductivity = "TeamLeadDashboard/GetTeamsProductivity";
        public const string GetTeamPerformanceDetail = "TeamLeadDashboard/GetTeamPerformanceDetail";
        public const string GetEmployeeProjectBillingDetailsByModule = "TeamLeadDashboard/GetEmployeeProjectBillingDetailsByModule";
        public const string GetTeamLeadTotalProjectsDetail = "TeamLeadDashboard/GetTeamLeadTotalProjectsDetail";
        public const string GetProjectModuleBillingDetailsByProjectID = "TeamLeadDashboard/GetProjectModuleBillingDetailsByProjectID";
        public const string GetEmployeePerformanceDetails = "TeamLeadDashboard/GetEmployeePerformanceDetails";
        public const string GetTeamAttendance = "TeamLeadDashboard/GetTeamAttendance";
        public const string GetTraineeList = "TeamLeadDashboard/GetTraineeList";
        public const string GetDeveloperProgressReport = "TeamLeadDashboard/GetDeveloperProgressReport";
    }
}
