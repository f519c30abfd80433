/*
 * Holds one project's totals for Upwork, fixed and offline hours plus a productivity value, all as
 * doubles, with an explicit empty constructor.
 */
namespace RenbeNor.Domain.Models.Projects
{
    public class GetProjectProductivity
    {
        public GetProjectProductivity()
        {
            
        }
        public int projectID { get; set; }
        public double totalUpworkHours { get; set; }
        public double totalFixedHours { get; set; }
        public double totalOfflineHours { get; set; }
        public double productivity { get; set; }
    }
}
