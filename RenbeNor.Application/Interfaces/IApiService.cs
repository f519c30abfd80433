/*
 * Generic HTTP calls that services build on; each takes a request URL and an optional cancellation
 * token and returns the backend's envelope typed by TResponse.
 */
using RenbeNor.Domain.Models.Responses;

namespace RenbeNor.Application.Interfaces.IServices.IApiServices
{
    /// <summary>
    /// The HTTP verbs through which every service reaches the backend.
    /// </summary>
    public interface IApiService
    {
        /// <summary>
        /// TResponse appears in no parameter, so every caller must name it explicitly.
        /// </summary>
        Task<ResponseModel<TResponse>> GetAsync<TResponse>(string requestUrl, CancellationToken cancellationToken = default);
        Task<ResponseModel<TResponse>> PostAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default);
        Task<ResponseModel<TResponse>> PutAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default);
        Task<ResponseModel<TResponse>> DeleteAsync<TResponse>(string requestUrl, CancellationToken cancellationToken = default);
        Task<ResponseModel<TResponse>> PostFormDataAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default);
        /// <summary>
        /// Takes a prebuilt MultipartFormDataContent instead of a request object; TRequest appears
        /// in no parameter here or in PutFormDataAsync, so callers must name both type arguments.
        /// </summary>
        Task<ResponseModel<TResponse>> PostFormDataAsync<TRequest, TResponse>(string requestUrl, MultipartFormDataContent formDataContent, CancellationToken cancellationToken = default);
        Task<ResponseModel<TResponse>> PutFormDataAsync<TRequest, TResponse>(string requestUrl, MultipartFormDataContent formDataContent, CancellationToken cancellationToken = default);
        /// <summary>
        /// Answers with AddUpdateStatusResponseModel rather than the ResponseModel envelope the
        /// other calls return.
        /// </summary>
        Task<AddUpdateStatusResponseModel<TResponse>> PostAddUpdateStatusAsync<TRequest, TResponse>(string requestUrl, TRequest data, CancellationToken cancellationToken = default);
    }
}
