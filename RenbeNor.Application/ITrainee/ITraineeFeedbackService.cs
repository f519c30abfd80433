/*
 * Declares trainee feedback operations. These cover monthly feedback create, read, update and
 * delete, adding and updating on-roll feedback, and the trainee, performance and salary lists used
 * alongside them.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Trainee;


namespace RenbeNor.Application.Interfaces.IServices.ITrainee;

public interface ITraineeFeedbackService : IApiService
{
    Task<ResponseModel<List<TraineeFeedback>>> GetMonthlyTraineeFeedbackAsync(string employeeId,int departmentId);
    /// <summary>
    /// Returns a nullable int, whereas the update and on-roll methods return a plain int.
    /// </summary>
    Task<ResponseModel<int?>> AddMonthlyFeedbackAsync(TraineeFeedback AddTraineeFeedback);
    Task<ResponseModel<int>> UpdateTraineeMonthlyFeedbackAsync(TraineeFeedback updateTraineeFeedback);
    Task<ResponseModel<bool>> DeleteFeedbackFormAsync(int feedBackId);
    Task<ResponseModel<int>> AddOnRollFeedbackFormAsync(OnRollFeedback addOnRollFeedback);
    Task<ResponseModel<int>> UpdateOnRollFeedbackAsync(OnRollFeedback updateOnRollFeedback);
    Task<ResponseModel<List<Trainee>>> GetTraineeListAsync();
    Task<ResponseModel<List<ListItemModel>>> GetPerformanceListAsync();
    Task<ResponseModel<List<ListItemModel>>> GetSalaryListAsync();
    /// <summary>
    /// A single feedback is looked up by both its id and the employee id.
    /// </summary>
    Task<ResponseModel<TraineeFeedback>> GetMonthlyTraineeFeedbackByIdAsync(int feedbackId,string employeeId);
}
