using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http;
using RenbeNor.Application.Interfaces.IServices.ICommon;
using RenbeNor.Domain.Models.FileUpload;
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Infrastructure.Services.Common
{
    /// <summary>
    /// Project document upload and listing through the backend Project endpoints.
    /// </summary>
    public class CommonService : ApiService, ICommonService
    {
        private readonly IHttpClientFactory http;
        public CommonService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            this.http = httpClientFactory;
        }
        /// <param name="projectId">The ID of the project to which the document is associated.</param>
        /// <param name="file">The file to upload, provided as an <see cref="IBrowserFile"/>.</param>
        /// <returns>A <see cref="ResponseModel1{int}"/> indicating success or failure. If successful, includes the document ID.</returns>
        public async Task<ResponseModel1<int>> UploadDocument(int projectId, IBrowserFile? file)
        {
            try
            {
                var url = "Project/UploadDocument";

                // The form content is built before the POST. Opening the file stream can throw,
                // and that exception is caught by the catch below.
                var content = CreateFormDataContent(projectId, file);

                var response = await PostFormDataAsync<IBrowserFile, int>(url, content, CancellationToken.None);

                // Both branches return the same fields. A Model of zero or less means no document
                // id was produced.
                if (response.Model > 0)
                {

                    return new ResponseModel1<int>
                    {
                        Message = response.Message,
                        Model = response.Model
                    };
                }
                else
                {
                    return new ResponseModel1<int>
                    {
                        Message = response.Message,
                        Model = response.Model
                    };
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine($"An error occurred during UploadDocument: {ex.Message}");
                // On an exception, Model is 0 and Message is left unset, so callers should test
                // Model rather than rely on a message.
                return new ResponseModel1<int> { Model = 0 };
            }
        }
        /// <summary>
        /// Retrieves the list of uploaded documents for the specified project asynchronously.
        /// </summary>
        /// <param name="projectId">The ID of the project whose uploaded documents are to be retrieved.</param>
        /// <returns>A <see cref="ResponseModel1{List{FileUpload}}"/> containing the list of uploaded documents if the request is successful; otherwise, a response model with appropriate error messages.</returns>
        public async Task<ResponseModel1<List<FileUpload>>> GetUploadedDocument(int projectId)
        {
            var url = $"Project/GetUploadedDocuments?projectId={projectId}";
            // The base helper's response is returned directly, with no null or empty check.
            return await GetAsync<List<FileUpload>>(url, new CancellationToken());
        }

        /// <summary>
        /// Creates a MultipartFormDataContent object containing the projectId and file for uploading.
        /// </summary>
        /// <param name="projectId">The ID of the project associated with the file being uploaded.</param>
        /// <param name="file">The file to be uploaded, provided as an IBrowserFile object.</param>
        /// <returns>A MultipartFormDataContent object containing the projectId and file for uploading.</returns>
        private MultipartFormDataContent CreateFormDataContent(int projectId, IBrowserFile? file)
        {
            try
            {
                var formDataContent = new MultipartFormDataContent();
                // ProjectId is always sent, even when no file is attached.
                formDataContent.Add(new StringContent(projectId.ToString() ?? string.Empty), "ProjectId");

                // A null file produces a form that holds only ProjectId.
                if (file != null)
                {
                    // OpenReadStream throws if the file is larger than the given maximum length.
                    // That size cap is the limit on uploads.
                    var fileContent = new StreamContent(file.OpenReadStream(5545728L));
                    // The "File" part name and the browser file name are what the backend receives
                    // as the uploaded file.
                    formDataContent.Add(fileContent, "File", file.Name);
                }

                return formDataContent;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
