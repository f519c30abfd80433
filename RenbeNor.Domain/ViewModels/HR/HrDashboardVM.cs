/*
 * Shapes data for an HR dashboard: HrDashboardVM carries a list of team-lead groups and a list of
 * employee report rows, and each HrDashboardResponseModel nests that lead's team members as
 * Employee records. Dates and experience are held as strings, so any parsing or formatting happens
 * outside these types.
 */
using RenbeNor.Domain.Models.Reports;
using System.Collections.Generic;

namespace RenbeNor.Domain.ViewModels.HR
{
    public class HrDashboardVM
    {
        public HrDashboardVM()
        {
            hrDashboardModel = new List<HrDashboardResponseModel>();
            employeeReport = new List<EmployeeReport>();
        }
        public List<HrDashboardResponseModel> hrDashboardModel { get; set; }
        public List<EmployeeReport> employeeReport { get; set; }
    }

    public class Employee
    {
        public string EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string Designation { get; set; }
        public string ProfileImage { get; set; }
        public string ExperienceOnJoining { get; set; }
        public string JoiningDate { get; set; }
    }

    public class HrDashboardResponseModel
    {

        public string TeamLeadId { get; set; }

        public string TeamLeadName { get; set; }

        public string TeamLeadProfileImage { get; set; }

        public string teamLeadExperienceOnJoining { get; set; }
        public string teamLeadJoiningDate { get; set; }
        public string TeamLeadDesignation { get; set; }

        /// <summary>
        /// Has no initializer, so it is null until assigned; check it before looping over the
        /// members.
        /// </summary>
        public List<Employee> Employees { get; set; }
    }
}
