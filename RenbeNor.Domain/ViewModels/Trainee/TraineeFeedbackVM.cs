/*
 * View model for trainee feedback pages that holds monthly feedback records, a feedback for adding
 * and one for updating, the trainee's profile, an award model, salary and performance option
 * lists, employee statuses and technologies. The constructor initializes all nine properties, so a
 * new instance has empty lists and default objects rather than nulls.
 */
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.EmployeeStatus;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.Trainee;

namespace RenbeNor.Domain.ViewModels.Trainee
{
    public class TraineeFeedbackVM
    {
        public TraineeFeedbackVM()
        {
            monthlyTraineeFeedbacks = new List<TraineeFeedback>();
            // addMonthlyFeedback and updateMonthlyFeedback are separate instances, so filling one
            // leaves the other unchanged.
            addMonthlyFeedback = new TraineeFeedback();
            updateMonthlyFeedback = new TraineeFeedback();
            traineeProfileDetails = new EmployeeProfileDto();
            assignAwardModel = new AssignAwardViewModel();
            salaryList = new List<ListItemModel>();
            performanceList = new List<ListItemModel>();
            employeeStatuses = new List<EmployeeStatusModel>();
            Technologies = new List<SelectList>();
        }

        public List<TraineeFeedback> monthlyTraineeFeedbacks { get; set; }
        public List<ListItemModel> salaryList { get; set; }
        public List<ListItemModel> performanceList { get; set; }
        public List<EmployeeStatusModel> employeeStatuses { get; set; }
        /// <summary>
        /// Technologies is the only property here in PascalCase. It holds SelectList items, while
        /// the other option lists use ListItemModel.
        /// </summary>
        public List<SelectList> Technologies { get; set; }

        public TraineeFeedback addMonthlyFeedback { get; set; }
        public TraineeFeedback updateMonthlyFeedback { get; set; }
        public EmployeeProfileDto traineeProfileDetails { get; set; }

        public AssignAwardViewModel assignAwardModel { get; set; }
    }
}
