/*
 * Fetches the department list from Employee/GetDepartmentsList via the inherited GetAsync and
 * wraps it in a ResponseModel1. An empty or missing list is treated as failure, and exceptions
 * become a one-message response rather than being thrown.
 */
using System.Net.Http;
using RenbeNor.Application.Interfaces.IServices.IDepartment;
using RenbeNor.Domain.Models.Department;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.Department
{
    public class DepartmentService : ApiService, IDepartmentService
    {
        private readonly IHttpClientFactory httpClientFactory;

        public DepartmentService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            this.httpClientFactory = httpClientFactory;
        }
        /// <summary>
        /// Retrieves the list of all departments asynchronously.
        /// </summary>
        /// <returns>A <see cref="ResponseModel1{List{DepartmentModel}}"/> containing the list of departments if the request is successful; otherwise, a response model with appropriate error messages.</returns>

        public async Task<ResponseModel1<List<DepartmentModel>>> GetDepartmentsAsync()
        {
            try
            {
                var url = $"Employee/GetDepartmentsList";

                var response = await GetAsync<List<DepartmentModel>>(url,CancellationToken.None);
                
                // An empty list is reported like a missing one: Model becomes null and the
                // server's messages are replaced. If GetAsync itself returned null, reading
                // response.Model throws and the catch below returns the exception message.
                if (response.Model == null || response.Model.Count == 0)
                {
                    return new ResponseModel1<List<DepartmentModel>>
                    {
                        Message = new List<string> { "Departments not found" },
                        Model = null
                    };
                }

                return new ResponseModel1<List<DepartmentModel>>
                {
                    Message = response.Message,
                    Model = response.Model
                };

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return new ResponseModel1<List<DepartmentModel>>
                {
                    Message = new List<string> { ex.Message },
                    Model = null
                };
            }
        }
    }
}
