/*
 * Project documents: uploads one browser file for a project id and lists the documents already
 * stored for that id.
 */
using Microsoft.AspNetCore.Components.Forms;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.ICommon
{
    public interface ICommonService
    {
        Task<ResponseModel1<int>> UploadDocument(int projectId, IBrowserFile? file);
        Task<ResponseModel1<List<FileUpload>>> GetUploadedDocument(int projectId);
    }
}
