/*
 * Declares async operations for projects. These cover lookup lists for hiring, billing and project
 * statuses, and paged client and project listings. They also cover reading, adding, updating and
 * deleting projects, along with notes, modules and documents. Most members return a typed
 * ResponseModel, while GetClients and GetProjectModules return the non-generic ResponseModel.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RenbeNor.Domain.Common;
using RenbeNor.Domain.Models.Clients;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Projects;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IProject;

public interface IProjectService
{
    Task<ResponseModel<List<ListItemModel>>> GetHiringStatus();
    Task<ResponseModel<List<ListItemModel>>> GetBillingType();
    Task<ResponseModel<PaginatedClients>> GetAllClients(PaginationModel pagination);
    /// <summary>
    /// GetAllProjects is the only member that accepts a CancellationToken. It defaults to none, so
    /// callers need not pass one.
    /// </summary>
    Task<ResponseModel<ProjectResponseModel>> GetAllProjects(PaginationModel pagination, CancellationToken cancellationToken = default);
    Task<ResponseModel<ProjectResponseModel>> GetListOfProjectsAssignedToTeamLead(PaginationModel pagination);
    Task<ResponseModel<UpdateProjectVM>> GetProjectById(int projetId);
    Task<ResponseModel<bool>> DeleteProjectByIDAsync(int projetId);
    Task<ResponseModel<List<ListItemModel>>> GetProjectStatus();
    Task<ResponseModel<List<ListItemModel>>> GetProjectStatuses();
    Task<ResponseModel<List<ListItemModel>>> GetHiringStatuses();
    Task<ResponseModel<List<ListItemModel>>> GetBilingStatuses();
    Task<ResponseModel<List<ProjectApplicationDomain>>> GetApplicationDomain();
    /// <summary>
    /// Updating takes UpdateProjectVM and returns an int payload, as AddNewProject does below.
    /// </summary>
    Task<ResponseModel<int>> UpdateProjectAsync(UpdateProjectVM updateProject);
    Task<ResponseModel<int>> UpdateProjectStatusAsync(UpdateProjectStatus updateProjectStatus);
    Task<ResponseModel<string>> GetProjectNoteByIdAsync(int id);
    /// <summary>
    /// Notes are read by an int id and written through an UpdateProjectNotes model, and both calls
    /// yield a string payload.
    /// </summary>
    Task<ResponseModel<string>> UpdateProjectNoteAsync(UpdateProjectNotes updateModel);


    Task<ResponseModel<int>> AddNewProject(UpdateProjectVM addNewProject);
    /// <summary>
    /// Returns the non-generic ResponseModel, so the signature gives callers no typed payload.
    /// </summary>
    Task<ResponseModel> GetClients(string departmentId);
    Task<ResponseModel> GetProjectModules(int moduleId);
    Task<ResponseModel<List<ProjectModules>>> GetmoduleByProjectId(int ProjectId);
    /// <summary>
    /// Needs both a team leader id string and an int department id.
    /// </summary>
    Task<ResponseModel<List<SelectModel>>> GetProjectListByTeamLeadAsync(string teamLeaderId, int departmentId);
    Task<ResponseModel<ProjectModel>> GetProjectByIdAsync(int projetId);
    /// <summary>
    /// A document is removed by its file id together with the owning project id.
    /// </summary>
    Task<ResponseModel<bool>> DeleteDocumentByIdAsync(int fileID, int projectID);
}
