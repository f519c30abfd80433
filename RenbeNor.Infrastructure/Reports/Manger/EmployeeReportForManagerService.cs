/*
 * Fetches manager-facing employee reports from a backend API through the inherited GetAsync
 * helper, building query-string URLs from request objects. GetActiveEmployeeReport flattens a
 * paged developer report into DeveloperReportForManagerModel rows. GetDeveloperProfileDetails
 * copies a per-project billing breakdown with nested module hours. Both methods build a URL, call
 * the API and map the reply into a new ResponseModel. An exception inside the try becomes a
 * response with a null Model instead of being rethrown.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IReports.Manger;
using RenbeNor.Domain.Models.Reports.Manger;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Reports.Employee;
using static RenbeNor.Domain.ViewModels.Reports.Manager.EmployeeReportForManagerVM;

namespace RenbeNor.Infrastructure.Services.Reports.Manger
{
    public class EmployeeReportForManagerService : ApiService, IEmployeeReportForManagerService
    {
        private readonly IHttpClientFactory http;
        /// <summary>
        /// The factory is handed to the ApiService base, which serves the GetAsync calls below.
        /// </summary>
        public EmployeeReportForManagerService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }
        public async Task<ResponseModel<List<DeveloperReportForManagerModel>>> GetActiveEmployeeReport(RequestStatusForDeveloperReport requestStatusForDays)
        {
            try
            {
                // Build the base URL with required parameters
                var url = $"Reports/GetDevelopersReport?PageNumber={requestStatusForDays.PageNumber}&PageSize={requestStatusForDays.PageSize}" +
                          $"&From={requestStatusForDays.FromDate}&To={requestStatusForDays.ToDate}&DepartmentId={requestStatusForDays.DepartmentId}";

                // Append TeamAdminId if it's not null or empty
                if (!string.IsNullOrEmpty(requestStatusForDays.TeamAdminId))
                {
                    // Example: TeamAdminId "t1" with PageNumber 1 and PageSize 10 gives
                    // "...?PageNumber=1&PageSize=10&From=...&To=...&DepartmentId=...&TeamAdminId=t1";
                    // a null or empty id sends no TeamAdminId key.
                    url += $"&TeamAdminId={requestStatusForDays.TeamAdminId}";
                }

                // Call the API to fetch the report: the backend answers this route in the paged form
                // that ReportsService.GetDevelopersReport reads, so its results are taken here.
                var report = await GetAsync<RenbeNor.Domain.ViewModels.Reports.DeveloperReportResponse>(url);

                // Return a default response if the report is null
                if (report == null)
                {
                    // A null reply still yields a response object with default Message and Model.
                    // Otherwise the null-conditional chain leaves Model null when the reply lacks
                    // Model or Results, and copies each result row field by field.
                    return new ResponseModel<List<DeveloperReportForManagerModel>>
                    {
                        
                    };
                }

                // Return the response model with the retrieved report
                return new ResponseModel<List<DeveloperReportForManagerModel>>
                {
                    Message = report.Message,
                    Model = report.Model?.Results?.Select(r => new DeveloperReportForManagerModel
                    {
                        EmployeeId = r.EmployeeId, FullName = r.FullName, TotalUpworkHours = r.TotalUpworkHours, TotalFixedHours = r.TotalFixedHours,
                        TotalOfflineHours = r.TotalOfflineHours, TotalBillingHours = r.TotalBillingHours, ProjectNames = r.ProjectNames,
                    }).ToList()
                };
            }
            catch (Exception ex)
            {
                // Log the exception for debugging and return an error response
                System.Console.WriteLine("An error occurred while fetching active employee report: " + ex.Message);
                // The collection initializer adds ex.Message to the Message collection the new
                // response already holds, rather than assigning a new one.
                return new ResponseModel<List<DeveloperReportForManagerModel>>
                {
                    Message = { ex.Message },
                    Model = null
                };
            }
        }

        public async Task<ResponseModel<List<DeveloperBillingReport>>> GetDeveloperProfileDetails(RequestBillingReport requestBillingReport)
        {
            try
            {
                // Example: EmployeeId 5 gives
                // "Reports/GetDeveloperProjectBillingReport?EmployeeId=5&From=...&To=...", with
                // From and To in their default string form.
                var url = $"Reports/GetDeveloperProjectBillingReport?EmployeeId={requestBillingReport.EmployeeId}&From={requestBillingReport.From}&To={requestBillingReport.To}";

                var billingReport = await GetAsync<List<DeveloperBillingReport>>(url);

                if (billingReport == null)
                {
                    return new ResponseModel<List<DeveloperBillingReport>>
                    {
                        
                    };

                }

                // Projects and their modules are rebuilt as new objects. Model and each ModuleList
                // are read without null checks, so a null there throws, and the catch below turns
                // that into an error response.
                return new ResponseModel<List<DeveloperBillingReport>>
                {
                    Message = billingReport.Message,
                    Model = billingReport.Model.Select(report => new DeveloperBillingReport
                    {
                        ProjectName = report.ProjectName,
                        ClientName = report.ClientName,
                        ModuleList = report.ModuleList.Select(module => new ModuleList
                        {
                            ModuleName = module.ModuleName,
                            ModuleStatus = module.ModuleStatus,
                            UpworkHours = module.UpworkHours,
                            FixedHours = module.FixedHours,
                            OfflineHours = module.OfflineHours,
                            BillingHours = module.BillingHours
                        }).ToList()
                    }).ToList()
                };

            }
            catch (Exception ex)
            {
                System.Console.WriteLine("An error occurred while fetching the active employee report: " + ex.Message);
                // Same error shape as the first method: callers detect failure by a null Model,
                // not by catching an exception.
                return new ResponseModel<List<DeveloperBillingReport>>
                {
                    Message = { ex.Message },
                    Model = null
                };

            }

        }


    }
}
