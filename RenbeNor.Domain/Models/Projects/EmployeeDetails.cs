/*
 * Describes one employee's logged work entry on a project (client, module, profile, memo, hours
 * and date), plus a minimal member shape of full name and id.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class EmployeeDetails
    {
        public string ApplicationUsersId { get; set; }
        public string EmployeeName { get; set; }
        public string ProjectName { get; set; }
        public int ProjectId { get; set; }
        public int ClientId { get; set; }
        public string ClientName { get; set; }
        public string ModuleName { get; set; }
        public string ProfileName { get; set; }
        public string Memo { get; set; }
        public double FixedHours { get; set; }
        public double UpworkHours { get; set; }
        public double NonBillableHours { get; set; }
        public System.DateTime Date { get; set; }
        /// <summary>
        /// ModuleId is a string while ProjectId and ProfileId are integers, matching the string Id
        /// used by the module models.
        /// </summary>
        public string ModuleId { get; set; }
        public int ProfileId { get; set; }


    }
    public class  MembersInProject{
        public string fullName { get; set; }
        public string employeeId { get; set; }
    }
}
