/*
 * Adds and reads to-do items through the Common endpoints of the backend API, using the GET and
 * POST helpers inherited from ApiService. Each method builds a fixed URL or one with a query
 * string, awaits the helper, and returns its ResponseModel, or null when the helper gives null. No
 * exceptions are caught here, so they reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using RenbeNor.Application.Interfaces.IServices.IToDos;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.ToDos;

namespace RenbeNor.Infrastructure.Services.ToDos
{
    public class ToDosService : ApiService, IToDosService
    {
        readonly IHttpClientFactory http;
        public ToDosService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            http = httpClientFactory;
        }

        /// <summary>
        /// Add Todos
        /// </summary>
        /// <param name="toDosAdd"></param>
        /// <returns></returns>
        public async Task<ResponseModel<string>> AddTodos(ToDosAdd toDosAdd)
        {
            var url = "Common/AddToDo";
            var result = await PostAsync<ToDosAdd, string>(url, toDosAdd);

            // Both branches hand back exactly what PostAsync returned, null included, so callers
            // must check for null themselves.
            if (result != null)
            {
                return result;
            }

            return null;
        }

        /// <summary>
        /// Get List
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseModel<List<ToDosModelResponse>>> GetDos()
        {
            var url = "Common/GetToDoListByManagerAndTeamLead";
            var result = await GetAsync<List<ToDosModelResponse>>(url);
            if (result != null)
            {
                return result;

            }
            return null;
        }

        /// <summary>
        /// Get List of Todos By Manager
        /// </summary>
        /// <param name="selectedmanagerID"></param>
        /// <returns></returns>
        public async Task<ResponseModel<List<ManagerAndTeamLeadTodoResponse>>> ManagerTodos(string? selectedmanagerID = null, string? departmentID = null)
        {
            // A null argument concatenates as an empty string. With both defaults the URL ends
            // "?DepartmentId=&TeamAdminId="; with departmentID "3" and selectedmanagerID "9" it
            // ends "?DepartmentId=3&TeamAdminId=9".
            var url = "Common/GetToDoListByManagerAndTeamLead?DepartmentId=" + departmentID + "&TeamAdminId=" + selectedmanagerID;
            var result = await GetAsync<List<ManagerAndTeamLeadTodoResponse>>(url);
            if (result != null)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// Get To-Do List for Employee
        /// </summary>
        /// <returns></returns>
        public async Task<ResponseModel<ToDosModel>> GetToDoListByEmployee()
        {
            var url = "Common/GetToDoListByEmployee";
            var result = await GetAsync<ToDosModel>(url);
            if (result != null)
            {
                return result;
            }
            return null;
        }
    }
}
