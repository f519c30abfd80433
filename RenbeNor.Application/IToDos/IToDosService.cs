/*
 * Declares to-do operations: a general list, a manager and team lead view with optional string
 * filters, a per-employee list and adding items.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.ToDos;
using static RenbeNor.Domain.ViewModels.ToDosVM;

namespace RenbeNor.Application.Interfaces.IServices.IToDos
{
    public interface IToDosService
    {
        /// <summary>
        /// Takes no arguments, and neither does GetToDoListByEmployee, so any choice of user is
        /// left to the implementation.
        /// </summary>
        Task<ResponseModel<List<ToDosModelResponse>>> GetDos();
        Task<ResponseModel<List<ManagerAndTeamLeadTodoResponse>>> ManagerTodos(string? selectedmanagerID = null, string? departmentID = null);
        Task<ResponseModel<ToDosModel>> GetToDoListByEmployee();
        Task<ResponseModel<string>> AddTodos(ToDosAdd toDosAdd);
    }
}
