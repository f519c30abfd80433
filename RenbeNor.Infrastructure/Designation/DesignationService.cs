/*
 * Fetches the designations for one department from Employee/GetDesignationsList and copies the
 * reply's Message and Model into a new ResponseModel1.
 */
using System.Net.Http;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Application.Interfaces.IServices.IDesignation;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Designations;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.Designation
{
    public class DesignationService : ApiService, IDesignationService
    {
        private readonly IHttpClientFactory http;
        public DesignationService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            this.http = httpClientFactory;
        }

        public async Task<ResponseModel1<List<DesignationModel>>> GetAllDesignationAsync(int DepId)
        {
            var UrlPath = $"Employee/GetDesignationsList?departmentId={DepId}";

            var response = await GetAsync<List<DesignationModel>>(UrlPath, CancellationToken.None);

            // There is no try/catch or null check here: an exception from GetAsync reaches the
            // caller, and a null reply makes reading response.Message throw.
            return new ResponseModel1<List<DesignationModel>>
            {
                Message = response.Message,
                Model = response.Model
            };
        }
    }
}
