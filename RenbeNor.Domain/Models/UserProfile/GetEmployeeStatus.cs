/*
 * Holds one submitted daily work status as a flat record: who, which project, client, module and
 * profile, a memo, and hours split into Upwork, fixed and offline.
 */
using System;

namespace RenbeNor.Domain.Models.UserProfile
{
    public class GetEmployeeStatus
    {
        public DateTime date { get; set; }
        public string name { get; set; }
        public string projectName { get; set; }
        public string clientName { get; set; }
        /// <summary>
        /// Typed as object, so it accepts a value of any shape.
        /// </summary>
        public object moduleName { get; set; }
        public  string profileName { get; set; }
        public string memo { get; set; }
        public double upworkHours { get; set; }
        public double fixedHours { get; set; }
        public double offlineHours { get; set; }
        public DateTime statusSubmitDate { get; set; }
        public int profileID {  get; set; }
    }
}
