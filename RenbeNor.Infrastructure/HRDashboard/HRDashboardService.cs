/*
 * Fetches one department's teams from the HR dashboard API and unwraps the paged reply into a
 * plain list. The department defaults to 1 when none is given. The team admin id is stored on the
 * instance before it goes into the query string.
 */
using Microsoft.JSInterop;
using RenbeNor.Application.Common;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.IHRDashboard;
using RenbeNor.Domain.Enums;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.HR;

namespace RenbeNor.Infrastructure.Services.HRDashboard
{
	public class HRDashboardService : ApiService, IHRDashboardService
	{
		public readonly IHttpClientFactory _httpClientFactory;

		private int DepartmentID { get; set; }
		/// <summary>
		/// Each call of GetALLTeamListByDepartment overwrites this, so it holds the last admin id
		/// asked for, and it becomes null when a call passes none.
		/// </summary>
		private string TeamAdminID { get; set; } = string.Empty;

		public HRDashboardService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
		{
			_httpClientFactory = httpClientFactory;

		}

		/// <summary>
		/// depID must be null, empty or an integer string, otherwise int.Parse throws and the
		/// exception reaches the caller. For depID "7" and teamAdminID "abc" the endpoint is
		/// HRDashboard/GetALLTeamsList?departmentId=7&amp;teamAdminId=abc, and with both null it is
		/// ?departmentId=1&amp;teamAdminId=.
		/// </summary>
		public async Task<ResponseModel<List<HrDashboardResponseModel>>> GetALLTeamListByDepartment(string depID = null, string teamAdminID = null)
		{
			int? departmentID;
			departmentID = null;
			if (!string.IsNullOrEmpty(depID))
			{
				departmentID = int.Parse(depID);
			}
			else
			{
				departmentID = 1;
			}
			this.TeamAdminID = teamAdminID;

			string endpoint = "HRDashboard/GetALLTeamsList" + $"?departmentId={departmentID}&teamAdminId={TeamAdminID}";
			var result = await GetAsync<HRDashboardModel>(endpoint);

			// Only the results list is passed on; totalCount is dropped. If result.Model is
			// null, Model is left null and the message is still returned.
			return new ResponseModel<List<HrDashboardResponseModel>>
			{
				Model = result.Model?.results, 
				Message = result.Message,
			};


		}

	}
    /// <summary>
    /// Shape of the API reply: a total count plus the list of teams that is handed back to callers.
    /// </summary>
    public class HRDashboardModel
    {
        public int totalCount { get; set; }

        public List<HrDashboardResponseModel> results { get; set; }
    }
}
