/*
 * Groups one employee's attendance entries under a name; each entry holds an optional timestamp, a
 * status and two hour values kept as strings.
 */
using System;
using System.Collections.Generic;

namespace RenbeNor.Domain.ViewModels.Attendance
{
    public class EmployeeAttendanceVM
    {
        public string Name { get; set; }

        /// <summary>
        /// There is no initializer, so this list is null until it is assigned.
        /// </summary>
        public List<AttendanceDetails> AttendancesRecord { get; set; }
    }
    public class AttendanceDetails
    {
        public DateTime? AttendanceDateTime { get; set; }
        public string AttendanceStatus { get; set; }
        public string ThreeThours { get; set; }
        public string BMhours { get; set; }
    }
}
