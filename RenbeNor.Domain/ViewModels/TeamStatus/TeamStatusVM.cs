/*
 * View model for team status pages that holds the team status rows, an employee list, an
 * attendance update request, a selected date, team hour totals and a warning mail request. The
 * constructor initializes all six properties. PresenceStatus is a nested type with no property
 * here, so it stays unset until code creates it separately.
 */
using RenbeNor.Domain.Models.TeamStatus;

namespace RenbeNor.Domain.ViewModels.TeamStatus
{
    public class TeamStatusVM
    {
        public TeamStatusVM()
        {
            teamStatusList = new List<TeamStatusModel>();
            updateAttendanceStatus = new UpdateAttendanceStatus();
            requestStatusByDate = new RequestStatusByDate();
            teamStatusEmployee = new List<TeamStatusEmployee>();
            teamStatusHours = new TeamStatusHours();
            sendWarningMailToEmployees = new SendWarningMailToEmployees();
        }
        public List<TeamStatusModel> teamStatusList { get; set; }
        public List<TeamStatusEmployee> teamStatusEmployee { get; set; }
        public UpdateAttendanceStatus updateAttendanceStatus { get; set; }
        public RequestStatusByDate requestStatusByDate { get; set; }
        public TeamStatusHours teamStatusHours { get; set; }
        public SendWarningMailToEmployees sendWarningMailToEmployees { get; set; }

        /// <summary>
        /// Date and AttendanceStatus are strings here, while PresenceStatus uses DateTime and int
        /// for the same kinds of values, so moving data between the two needs parsing.
        /// </summary>
        public class UpdateAttendanceStatus
        {
            public string EmpId { get; set; }
            public string Date { get; set; }
            public string AttendanceStatus { get; set; }
        }

        public class PresenceStatus
        {
            /// <summary>
            /// A list of employee ids shares one date and status. EmpId is null until assigned.
            /// </summary>
            public List<string> EmpId { get; set; }
            public DateTime FilterByDate { get; set; }
            public int AttendanceStatus { get; set; }
        }

        public class RequestStatusByDate
        {
            /// <summary>
            /// Defaults to DateTime.MinValue until set.
            /// </summary>
            public DateTime SelectedDate { get; set; }
        }

        public class TeamStatusEmployee
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }

        public class TeamStatusHours
        {
            /// <summary>
            /// All four totals are doubles that start at 0.
            /// </summary>
            public double TeamUpworkHours { get; set; }
            public double TeamFixedBillingHours { get; set; }
            public double TeamBillingHours { get; set; }
            public double TeamNonBillableHours { get; set; }
        }

        public class SendWarningMailToEmployees
        {
            /// <summary>
            /// EmployeeId is null until set, even though the outer constructor creates this object.
            /// </summary>
            public List<string> EmployeeId { get; set; }
            public string Description { get; set; }
        }
    }
}
