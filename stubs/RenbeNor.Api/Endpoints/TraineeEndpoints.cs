// The backend's stand-in for RenbeNor: trainee feedback (TraineeFeedbackService), under Employee/.
// Monthly feedback on a trainee is written by the people who manage them (their team lead and up,
// or Admin / HR / HOD / Project Manager) and read by those and the trainee. Seed key:
// "traineeFeedbacks".
//   GET    Employee/GetPerformanceList                       -> [ { value, text } ] 1 Good, 2 Average, 3 Below Average
//   GET    Employee/GetSalaryList                            -> [ { value, text } ] 1 Increment, 2 No Change, 3 Hold
//   GET    Employee/GetMonthlyTraineeFeedback?employeeId&departmentId -> [ TraineeFeedback ] newest month first
//   GET    Employee/GetMonthlyTraineeFeedbackById?feedbackId&employeeId -> TraineeFeedback
//   POST   Employee/AddMonthlyFeedback (TraineeFeedback)     -> the new feedBackId; one per trainee and month
//   PUT    Employee/UpdateTraineeMonthlyFeedback (TraineeFeedback) -> the feedBackId
//   DELETE Employee/DeleteFeedbackForm?feedBackId            -> true
using System.Globalization;
using RenbeNor.Api.Infrastructure;

namespace RenbeNor.Api
{
    /// <summary>A month's feedback on a trainee (TraineeFeedback).</summary>
    public sealed class TraineeFeedback
    {
        public int FeedBackId { get; set; }
        public string ApplicationUserId { get; set; }
        public DateTime AssessmentMonth { get; set; }
        public string MentorName { get; set; }
        public string SkillSet { get; set; }
        public string Comments { get; set; }
        public int Performance { get; set; }
        public string CreatedBy { get; set; }
    }

    public sealed partial class SeedData
    {
        public List<TraineeFeedback> TraineeFeedbacks { get; set; } = new();
    }
}

namespace RenbeNor.Api.Endpoints
{
    public static class TraineeEndpoints
    {
        public static readonly List<ListItemDto> PerformanceLevels = new() { new("1", "Good"), new("2", "Average"), new("3", "Below Average") };
        public static readonly List<ListItemDto> SalaryLevels = new() { new("1", "Increment"), new("2", "No Change"), new("3", "Hold") };

        public static RouteGroupBuilder MapTraineeEndpoints(this RouteGroupBuilder api)
        {
            RouteGroupBuilder g = api.MapGroup("Employee").WithTags("Trainee").RequireAuthorization();
            g.MapGet("GetPerformanceList", () => Answer.Ok(PerformanceLevels, "Performance levels fetched successfully."));
            g.MapGet("GetSalaryList", () => Answer.Ok(SalaryLevels, "Salary levels fetched successfully."));
            g.MapGet("GetMonthlyTraineeFeedback", GetMonthlyTraineeFeedback);
            g.MapGet("GetMonthlyTraineeFeedbackById", GetMonthlyTraineeFeedbackById);
            g.MapPost("AddMonthlyFeedback", AddMonthlyFeedback);
            g.MapPut("UpdateTraineeMonthlyFeedback", UpdateTraineeMonthlyFeedback);
            g.MapDelete("DeleteFeedbackForm", DeleteFeedbackForm);
            return g;
        }

        private static bool CanRead(Store store, User me, User trainee) => me.Id == trainee.Id || EmployeeEndpoints.CanManage(store, me, trainee);

        private static IResult GetMonthlyTraineeFeedback(string employeeId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                User trainee = store.FindUser(employeeId);
                if (trainee == null || !CanRead(store, me, trainee))
                {
                    return Answer.GetFail("No feedback found.");
                }

                List<TraineeFeedback> list = store.Data.TraineeFeedbacks
                    .Where(f => f.ApplicationUserId == trainee.Id)
                    .OrderByDescending(f => f.AssessmentMonth)
                    .ToList();
                return Answer.Ok(list, list.Count == 0 ? "No feedback yet." : "Feedback fetched successfully.");
            }
        }

        private static IResult GetMonthlyTraineeFeedbackById(int feedbackId, string employeeId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                TraineeFeedback feedback = store.Data.TraineeFeedbacks.FirstOrDefault(f => f.FeedBackId == feedbackId && f.ApplicationUserId == employeeId);
                User trainee = store.FindUser(feedback?.ApplicationUserId);
                return trainee == null || !CanRead(store, me, trainee)
                    ? Answer.GetFail("Feedback not found.")
                    : Answer.Ok(feedback, "Feedback fetched successfully.");
            }
        }

        /// <summary>The errors of a feedback form; the trainee must be someone the caller manages.</summary>
        private static List<string> Check(Store store, User me, TraineeFeedback req, out User trainee)
        {
            var errors = new List<string>();
            trainee = store.FindUser(req?.ApplicationUserId);
            if (trainee == null)
            {
                errors.Add("Trainee not found.");
                return errors;
            }

            if (trainee.Id == me.Id || !EmployeeEndpoints.CanManage(store, me, trainee)) errors.Add("You may not give this employee feedback.");
            if (req.AssessmentMonth == default) errors.Add("Assessment Month is Required");
            if (string.IsNullOrWhiteSpace(req.MentorName)) errors.Add("Mentor Name is Required");
            if (string.IsNullOrWhiteSpace(req.SkillSet)) errors.Add("Skill Set is Required");
            if (string.IsNullOrWhiteSpace(req.Comments)) errors.Add("Comments is Required");
            if (PerformanceLevels.All(p => p.Value != req.Performance.ToString(CultureInfo.InvariantCulture))) errors.Add("Please select a performance level");
            return errors;
        }

        private static bool SameMonth(DateTime a, DateTime b) => a.Year == b.Year && a.Month == b.Month;

        private static IResult AddMonthlyFeedback(TraineeFeedback req, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                List<string> errors = Check(store, me, req, out User trainee);
                if (errors.Count == 0 && store.Data.TraineeFeedbacks.Any(f => f.ApplicationUserId == trainee.Id && SameMonth(f.AssessmentMonth, req.AssessmentMonth)))
                {
                    errors.Add($"{trainee.UserName} already has feedback for {req.AssessmentMonth.ToString("MMMM yyyy", CultureInfo.InvariantCulture)}.");
                }

                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                var feedback = new TraineeFeedback
                {
                    FeedBackId = store.Data.TraineeFeedbacks.Select(f => f.FeedBackId).DefaultIfEmpty(0).Max() + 1,
                    ApplicationUserId = trainee.Id,
                    AssessmentMonth = new DateTime(req.AssessmentMonth.Year, req.AssessmentMonth.Month, 1),
                    MentorName = req.MentorName.Trim(),
                    SkillSet = req.SkillSet.Trim(),
                    Comments = req.Comments.Trim(),
                    Performance = req.Performance,
                    CreatedBy = me.Id,
                };
                store.Data.TraineeFeedbacks.Add(feedback);
                return Answer.Ok<int?>(feedback.FeedBackId, "Feedback added successfully.");
            }
        }

        private static IResult UpdateTraineeMonthlyFeedback(TraineeFeedback req, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                TraineeFeedback feedback = store.Data.TraineeFeedbacks.FirstOrDefault(f => f.FeedBackId == req?.FeedBackId);
                if (feedback == null || feedback.ApplicationUserId != req.ApplicationUserId)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Feedback not found.");
                }

                List<string> errors = Check(store, me, req, out User trainee);
                if (errors.Count == 0 && store.Data.TraineeFeedbacks.Any(f => f != feedback && f.ApplicationUserId == trainee.Id && SameMonth(f.AssessmentMonth, req.AssessmentMonth)))
                {
                    errors.Add($"{trainee.UserName} already has feedback for {req.AssessmentMonth.ToString("MMMM yyyy", CultureInfo.InvariantCulture)}.");
                }

                if (errors.Count > 0)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, errors);
                }

                feedback.AssessmentMonth = new DateTime(req.AssessmentMonth.Year, req.AssessmentMonth.Month, 1);
                feedback.MentorName = req.MentorName.Trim();
                feedback.SkillSet = req.SkillSet.Trim();
                feedback.Comments = req.Comments.Trim();
                feedback.Performance = req.Performance;
                return Answer.Ok(feedback.FeedBackId, "Feedback updated successfully.");
            }
        }

        private static IResult DeleteFeedbackForm(int feedBackId, HttpContext http, Store store)
        {
            lock (store.Gate)
            {
                User me = store.CurrentUser(http.User);
                TraineeFeedback feedback = store.Data.TraineeFeedbacks.FirstOrDefault(f => f.FeedBackId == feedBackId);
                User trainee = store.FindUser(feedback?.ApplicationUserId);
                if (trainee == null)
                {
                    return Answer.Fail(StatusCodes.Status404NotFound, "Feedback not found.");
                }

                if (!EmployeeEndpoints.CanManage(store, me, trainee) || trainee.Id == me.Id)
                {
                    return Answer.Fail(StatusCodes.Status400BadRequest, "You may not delete this feedback.");
                }

                store.Data.TraineeFeedbacks.Remove(feedback);
                return Answer.Ok(true, "Feedback deleted successfully.");
            }
        }
    }
}
