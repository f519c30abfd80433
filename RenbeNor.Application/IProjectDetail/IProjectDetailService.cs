/*
 * Declares async operations for a single project's detail view. These cover the project itself,
 * its employees, team members, modules, billing, productivity and billing history. They also
 * include lookup lists and team lead and BDM lists by department. Many queries take a
 * PaginationModel instead of a bare project id, and the module edits return a string payload.
 * Every member returns a task of ResponseModel.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IProjectDetail;

public interface IProjectDetailService
{
    /// <summary>
    /// Needs both the project id and a department id.
    /// </summary>
    Task<ResponseModel<ProjectModel>> GetProjectDetailsById(int projectId, int departmentId);
    Task<ResponseModel<List<EmployeeDetails>>> GetProjectEmployeeStatusByProjectId(PaginationModel pagination);
    Task<ResponseModel<List<MembersInProject>>> GetTeamMembersInProject(PaginationModel pagination);
    Task<ResponseModel<ModuleDetailsResponse>> GetProjectModuleDetailsByProjectId(PaginationModel pagination);
    Task<ResponseModel<List<BillingDetails>>> GetProjectBillingDetailsByProjectId(PaginationModel pagination);
    /// <summary>
    /// Filtered modules come through a PaginationModel and return the same ModuleDetailsResponse as
    /// the unfiltered query above.
    /// </summary>
    Task<ResponseModel<ModuleDetailsResponse>> GetProjectModuleByFilter(PaginationModel getfilterModule);
    
    Task<ResponseModel<ModuleDetails>> GetProjectModuleById(string moduleId);
    Task<ResponseModel<List<ListItemModel>>> GetHiringStatus();
    Task<ResponseModel<List<ListItemModel>>> GetModuleStatus();
    Task<ResponseModel<List<ListItemModel>>> GetBillingType();
    Task<ResponseModel<List<ListItemModel>>> GetPaymentStatus();
    /// <summary>
    /// There are two client queries, each taking a PaginationModel: this one returns a Model
    /// payload, and the next returns PaginatedClients.
    /// </summary>
    Task<ResponseModel<Model>> GetClients(PaginationModel pagination);
    Task<ResponseModel<PaginatedClients>> GetAllClients(PaginationModel pagination);
    
    Task<ResponseModel<int>> UpdateProject(ProjectViewModel projectModel);
    
    Task<ResponseModel<string>> DeleteModuleAsync(string ModuleID);
    
    /// <summary>
    /// Adding, updating and changing the status of a module each return a string payload rather
    /// than an id or flag.
    /// </summary>
    Task<ResponseModel<string>> AddProjectModule(AddProjectModule addProjectModule);
    
    Task<ResponseModel<string>> UpdateProjectModule(ModuleDetails moduleDetails);
    
    Task<ResponseModel<string>> UpdateProjectModuleStatus(ModuleStatusUpdate moduleStatus);

    Task<ResponseModel<UpdateProjectVM>> GetProjectById(int projetId);
    Task<ResponseModel<List<ListItemModel>>> GetProjectStatus();
    /// <summary>
    /// depID defaults to null. The plural variant takes a list of int department ids and returns a
    /// list of AllDepartmentAssignedPersons.
    /// </summary>
    Task<ResponseModel<TeamLeadBAAndBD>> GetTeamLeadAndBDMListByDepartment(string depID = null);
    Task<ResponseModel<List<AllDepartmentAssignedPersons>>> GetTeamLeadAndBDMListByDepartments(List<int> depIds);
    Task<ResponseModel<GetProjectProductivity>> GetProjectProductivity(PaginationModel paginationModel);
    Task<ResponseModel<List<BillingHistoryResponse>>> GetBillingHistory(int ProjectID);

    /// <summary>
    /// Open assigned projects need a team lead id string and an int department id.
    /// </summary>
    Task<ResponseModel<List<OpenAssignedProjects>>> GetListOfOpenAssignedProjectsByTeamLeadId(string teamLeadId, int departmentId);

}
