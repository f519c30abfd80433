/*
 * Creates, reads, updates and deletes trainee monthly feedback and on-roll feedback through the
 * Employee endpoints of the backend API, and reads the trainee list from TeamLeadDashboard. Every
 * method builds a URL, passes it with any body to an inherited ApiService helper, and returns that
 * helper's ResponseModel unchanged. Adds use POST, the delete uses DELETE with the id in the query
 * string, and reads use GET with filters in the query string. The two updates differ: on-roll
 * feedback is updated with POST, while monthly trainee feedback is updated with PUT. No method
 * checks for null or catches exceptions.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.ITrainee;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Trainee;

namespace RenbeNor.Infrastructure.Services.Trainee
{
    public class TraineeFeedbackService : ApiService, ITraineeFeedbackService
    {
        readonly IHttpClientFactory http;

        public TraineeFeedbackService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }
        /// <summary>
        /// Add monthly feedback
        /// </summary>
        public async Task<ResponseModel<int?>> AddMonthlyFeedbackAsync(TraineeFeedback AddTraineeFeedback)
        {
            // The reply is read as int?, unlike the on-roll add, which expects a plain int.
            var url = "Employee/AddMonthlyFeedback";
            return await PostAsync<TraineeFeedback, int?>(url, AddTraineeFeedback);
        }

        /// <summary>
        /// Add onroll feedback
        /// </summary>
        /// <param name="addOnRollFeedback"></param>
        /// <returns></returns>
        public async Task<ResponseModel<int>> AddOnRollFeedbackFormAsync(OnRollFeedback addOnRollFeedback)
        {
         

            var url = "Employee/AddOnRollFeedbackForm";
          
            // The whole OnRollFeedback object is posted as the request body, and the int in the
            // reply's Model is whatever the API sends back.
            return await PostAsync<OnRollFeedback, int>(url, addOnRollFeedback);
        }

        /// <summary>
        /// Delete Feedback form
        /// </summary>
        /// <param name="feedBackId"></param>
        /// <returns></returns>
        public async Task<ResponseModel<bool>> DeleteFeedbackFormAsync(int feedBackId)
        {
            // The interpolated constant only joins the path and the id, so feedBackId 12 gives
            // "Employee/DeleteFeedbackForm?feedBackId=12".
            var url = $"{"Employee/DeleteFeedbackForm"}?feedBackId={feedBackId}";
            return await DeleteAsync<bool>(url);
        }

        /// <summary>
        /// Get monthly traine feedback
        /// </summary>
        /// <param name="employeeId"></param>
        /// <param name="departmentId"></param>
        /// <returns></returns>
        public async Task<ResponseModel<List<TraineeFeedback>>> GetMonthlyTraineeFeedbackAsync(string employeeId, int departmentId)
        {
            // employeeId is placed in the query as given, without escaping. For employeeId "E5"
            // and departmentId 2 the URL is
            // "Employee/GetMonthlyTraineeFeedback?employeeId=E5&departmentId=2", and departmentId
            // 0 is still sent as 0.
            var url = $"{"Employee/GetMonthlyTraineeFeedback"}?employeeId={employeeId}&departmentId={departmentId}";
            return await GetAsync<List<TraineeFeedback>>(url);
        }

        /// <summary>
        /// Get Trainee List
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseModel<List<Domain.Models.Trainee.Trainee>>> GetTraineeListAsync()
        {
            // This read goes to the TeamLeadDashboard controller, not Employee, and takes no
            // filter.
            var url = "TeamLeadDashboard/GetTraineeList";

            // The type is fully qualified because, inside the namespace
            // RenbeNor.Infrastructure.Services.Trainee, the simple name Trainee would bind to that
            // namespace rather than to the domain model.
            return await GetAsync<List<Domain.Models.Trainee.Trainee>>(url);
        }

        /// <summary>
        /// Update on roll feedback
        /// </summary>
        /// <param name="updateOnRollFeedback"></param>
        /// <returns></returns>
        public async Task<ResponseModel<int>> UpdateOnRollFeedbackAsync(OnRollFeedback updateOnRollFeedback)
        {
            

            var url = "Employee/UpdateOnRollFeedback";
            
            // Unlike UpdateTraineeMonthlyFeedbackAsync, this update is sent with POST, to its own
            // endpoint.
            return await PostAsync<OnRollFeedback, int>(url, updateOnRollFeedback);
        }

        /// <summary>
        /// update trainee monthly feedback
        /// </summary>
        public async Task<ResponseModel<int>> UpdateTraineeMonthlyFeedbackAsync(TraineeFeedback updateTraineeFeedback)
        {
            var url = "Employee/UpdateTraineeMonthlyFeedback";
            // Monthly trainee feedback updates use PUT, and the reply's Model is read as an int.
            return await PutAsync<TraineeFeedback, int>(url, updateTraineeFeedback);
        }

        /// <summary>
        /// Get PerformanceList
        /// </summary>
        public async Task<ResponseModel<List<ListItemModel>>> GetPerformanceListAsync()
        {
            // This returns ListItemModel entries, the same shape as GetSalaryListAsync.
            var url = "Employee/GetPerformanceList";
          
            return await GetAsync<List<ListItemModel>>(url);
        }
        /// <summary>
        ///  Get Salary List
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseModel<List<ListItemModel>>> GetSalaryListAsync()
        {
            var url = "Employee/GetSalaryList";
            return await GetAsync<List<ListItemModel>>(url);
        }

        /// <summary>
        /// Get Monthly Trainee Feedback By Id
        /// </summary>
        /// <param name="feedbackId"></param>
        /// <param name="employeeId"></param>
        /// <returns></returns>
        public async Task<ResponseModel<TraineeFeedback>> GetMonthlyTraineeFeedbackByIdAsync(int feedbackId, string employeeId)
        {
            // Both ids go into the query, so feedbackId 4 with employeeId "E5" gives
            // "Employee/GetMonthlyTraineeFeedbackById?feedbackId=4&employeeId=E5".
            var url = $"{"Employee/GetMonthlyTraineeFeedbackById"}?feedbackId={feedbackId}&employeeId={employeeId}";
            return await GetAsync<TraineeFeedback>(url);
        }
    }
}
