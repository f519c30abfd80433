/*
 * Holds relative route strings for trainee feedback, on-roll feedback, performance and salary
 * calls, each written as a controller segment and an action segment with no leading slash.
 */
namespace RenbeNor.Infrastructure.Services.Trainee
{
    public static class TraineeFeedbackURLS
    {
        /// <summary>
        /// This is the only route under TeamLeadDashboard; every other constant here sits under
        /// Employee.
        /// </summary>
        public const string GetTraineeList = "TeamLeadDashboard/GetTraineeList";

        public const string AddMonthlyFeedback = "Employee/AddMonthlyFeedback";

        public const string GetMonthlyTraineeFeedback = "Employee/GetMonthlyTraineeFeedback";

        public const string UpdateTraineeMonthlyFeedback = "Employee/UpdateTraineeMonthlyFeedback";

        public const string DeleteFeedbackForm = "Employee/DeleteFeedbackForm";

        public const string AddOnRollFeedbackForm = "Employee/AddOnRollFeedbackForm";

        public const string UpdateOnRollFeedback = "Employee/UpdateOnRollFeedback";

        public const string GetPerformanceList = "Employee/GetPerformanceList";

        public const string GetSalaryList = "Employee/GetSalaryList";

        public const string GetMonthlyTraineeFeedbackById = "Employee/GetMonthlyTraineeFeedbackById";
    }
}
