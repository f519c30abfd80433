/*
 * Client-side account operations that call the backend's Account endpoints through the inherited
 * ApiService helpers and reshape each reply into a ResponseModel1. Login, change-password,
 * forgot-password, reset and token validation send their model as a request body via PostAsync.
 * Registration first builds multipart form data with CreateFormDataContent and sends it via
 * PostFormDataAsync. A successful login stores the returned token in browser local storage under
 * "token" and then tells the authentication state provider, which must be an
 * ApiAuthenticationStateProvider, that the user logged in. Most methods turn exceptions into a
 * message list, but ChangePassword rethrows and RegisterAsync returns null.
 */
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Web;
using Newtonsoft.Json;
using System.Net.Http;
using RenbeNor.Application.Interfaces.IServices.IAccountService;
using RenbeNor.Application.Providers.AuthStateProvider;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.ViewModels.Account;

namespace RenbeNor.Infrastructure.Services.Account
{
    public class AccountService : ApiService, IAccountService
    {
        /// <summary>
        /// Injected as the base AuthenticationStateProvider but cast to
        /// ApiAuthenticationStateProvider in AuthenticateAsync and Logout, so any other registered
        /// provider makes those casts throw InvalidCastException.
        /// </summary>
        private readonly AuthenticationStateProvider authenticationStateProvider;
        private readonly ILocalStorageService localStorage;

        public AccountService(ILocalStorageService localStorage, AuthenticationStateProvider authenticationStateProvider, IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            // A null dependency fails here at construction, not at the first login or logout.
            this.authenticationStateProvider = authenticationStateProvider ?? throw new ArgumentNullException(nameof(authenticationStateProvider));
            this.localStorage = localStorage ?? throw new ArgumentNullException(nameof(localStorage));
        }
        /// <summary>
        /// Authenticates a user asynchronously based on the provided login model.
        /// </summary>
        /// <param name="login">The login model containing user credentials.</param>
        /// <returns>A <see cref="ResponseModel1{string}"/> containing the authentication result.</returns>
        public async Task<ResponseModel1<string>> AuthenticateAsync(LoginModel login)
        {
            try
            {
                var urlPath = $"Account/Login";

                // With CancellationToken.None, nothing in this class can cancel the request once
                // it has started.
                var response = await PostAsync<LoginModel, LoginResponseModel>(urlPath, login, CancellationToken.None);

                // A null reply gets a fixed message, while a non-null reply keeps the server's own
                // Message list, which may itself be null.
                if (response == null)
                {
                    return new ResponseModel1<string>
                    {
                        Message = new List<string> { "Failed to login" },
                        Model = null
                    };
                }

                // Both checks are needed: a reply with a Model but an empty Token falls through to
                // the branch below and counts as a failed login.
                if (response.Model != null && !string.IsNullOrEmpty(response.Model.Token))
                {
                    // The token is written before the provider is notified, so if this write
                    // throws, LoggedIn is never called and the catch returns the exception
                    // message.
                    await localStorage.SetItemAsync("token", response.Model.Token);

                    // If the cast fails here, the token is already stored, yet the caller still
                    // gets an error response from the catch block.
                    await ((ApiAuthenticationStateProvider)authenticationStateProvider).LoggedIn();

                    // On success Model carries the raw token string, and every failure path in
                    // this method sets Model to null, so a null Model marks a failed login.
                    return new ResponseModel1<string>
                    {
                        Message = response.Message,
                        Model = response.Model.Token,
                    };
                }

                Console.WriteLine("Invalid login response: Model is null or Token is empty");

                return new ResponseModel1<string>
                {
                    Message = response.Message,
                    Model = null
                };
            }
            catch (Exception ex)
            {
                // Any exception from the request, the storage write or the cast ends here and is
                // returned as a one-message response instead of being thrown.
                Console.WriteLine("An error occurred while AuthenticateAsync request: " + ex.Message);

                return new ResponseModel1<string>
                {
                    Message = new List<string> { ex.Message },
                    Model = null
                };
            }
        }

        public async Task<ResponseModel1<string>> ChangePassword(ChangePasswordVM changePassword)
        {
            try
            {
                var urlPath = $"Account/ChangePassword";

                // The reply from PostAsync is returned unchanged, so a null reply reaches the
                // caller, and the catch below rethrows, so exceptions propagate instead of
                // becoming a message.
                return await PostAsync<ChangePasswordVM, string>(urlPath, changePassword, CancellationToken.None);
            }
            catch(Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Initiates the process of processing a forgot password request asynchronously.
        /// </summary>
        /// <param name="forgotPassword">The model containing information about the forgot password request.</param>
        /// <returns>A <see cref="ResponseModel1{string}"/> indicating the result of the forgot password process.</returns>
        public async Task<ResponseModel1<string>> ForgotPassword(ForgotPasswordModel forgotPassword)
        {
            try
            {
                var urlPath = $"Account/ForgotPassword";

                // This JSON is used only for the console line below; the request itself is sent
                // from the model object by PostAsync.
                var jsonPayload = JsonConvert.SerializeObject(forgotPassword);
                Console.WriteLine("Request Payload: " + jsonPayload);

                var response = await PostAsync<ForgotPasswordModel, string>(urlPath, forgotPassword, CancellationToken.None);

                // Here a null reply yields a Model of string.Empty rather than null, so callers
                // cannot detect this failure by testing Model for null.
                if (response == null)
                {
                    return new ResponseModel1<string>
                    {
                        Message = new List<string> { "Failed to forgotPassword" },
                        Model = string.Empty,
                    };
                }
                // Messages are logged only when the list is non-null and has at least one entry,
                // and the reply is passed on either way.
                if (response.Message != null && response.Message.Any())
                {
                    Console.WriteLine("API Response Message: " + string.Join(", ", response.Message));
                }
                return new ResponseModel1<string>
                {
                    Message = response.Message,
                    Model = response.Model,
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while RegisterAsync request: " + ex.Message);
                return new ResponseModel1<string>
                {
                    Message = new List<string> { ex.Message},
                    Model = string.Empty,
                };
            }
        }

        /// <summary>
        /// Only the provider is notified: this method does not itself remove the "token" entry
        /// written by AuthenticateAsync, and a failed cast is not caught.
        /// </summary>
        public async Task Logout()
        {
            await ((ApiAuthenticationStateProvider)authenticationStateProvider).LoggedOut();
        }
        /// <summary>
        /// Registers a new user asynchronously based on the provided registration model.
        /// </summary>
        /// <param name="register">The registration model containing user information.</param>
        /// <returns>A <see cref="ResponseModel1{string}"/> containing the registration result.</returns>
        public async Task<ResponseModel1<string>> RegisterAsync(RegisterVM register)
        {
            try
            {
                var urlPath = $"Account/Register";

                // The form is built inside the try, so an exception while building it, including
                // opening the profile image, is caught below and makes the method return null.
                var content = CreateFormDataContent(register);

                // The data goes as multipart form content rather than a JSON body because the form
                // may carry the profile image stream.
                var response = await PostFormDataAsync<RegisterVM, string>(urlPath, content,CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel1<string>
                    {
                        Message = new List<string> { "Failed to register" },
                        Model = null
                    };
                }
                if (response.Message != null && response.Message.Any())
                {
                    Console.WriteLine("API Response Message: " + string.Join(", ", response.Message));
                }
                return new ResponseModel1<string>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while RegisterAsync request: " + ex.Message);
                // Unlike the other catch blocks, a failure here returns null, so callers must
                // null-check the result before reading Message.
                return null;
            }
        }
        /// <summary>
        /// Handles the process of resetting a user's password asynchronously.
        /// </summary>
        /// <param name="resetPassword">The model containing information for password reset.</param>
        /// <returns>A <see cref="ResponseModel1{string}"/> indicating the result of the password reset process.</returns>
        public async Task<ResponseModel1<string>> ResetPassword(ResetPassword resetPassword)
        {
            try
            {
                var urlPath = $"Account/ResetPassword";

                // Same shape as ForgotPassword: a null reply and a caught exception both give a
                // Model of string.Empty rather than null.
                var response = await PostAsync<ResetPassword, string>(urlPath, resetPassword, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel1<string>
                    {
                        Message = new List<string> { "Failed to resetPassword" },
                        Model = string.Empty,
                    };
                }
                if (response.Message != null && response.Message.Any())
                {
                    Console.WriteLine("API Response Message: " + string.Join(", ", response.Message));
                }
                return new ResponseModel1<string>
                {
                    Message = response.Message,
                    Model = response.Model,
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while RegisterAsync request: " + ex.Message);
                return new ResponseModel1<string>
                {
                    Message = new List<string> { ex.Message},
                    Model = string.Empty,
                };
            }
        }
        /// <summary>
        /// Validates a token asynchronously.
        /// </summary>
        /// <param name="token">The token to be validated.</param>
        /// <returns>A Task representing the asynchronous operation.</returns>
        public async Task<ResponseModel1<ValidateTokenResponse>> ValidateToken(ValidateToken token)
        {
            try
            {
                var urlPath = $"Account/ValidateToken";

                Console.WriteLine($"Request Payload: {token}");

                // Model is a ValidateTokenResponse, and it is null on both failure paths below.
                var response = await PostAsync<ValidateToken, ValidateTokenResponse>(urlPath, token, CancellationToken.None);

                if (response == null)
                {
                    Console.WriteLine("API response was null.");

                    return new ResponseModel1<ValidateTokenResponse>
                    {
                        Message = new List<string> { "Failed to validate token" },
                        Model = null
                    };
                }

                if (response.Message != null && response.Message.Any())
                {
                    Console.WriteLine("API Response Message: " + string.Join(", ", response.Message));
                }

                return new ResponseModel1<ValidateTokenResponse>
                {
                    Message = response.Message,
                    Model = response.Model,
                };
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred while validating the token: " + ex.Message);
                Console.WriteLine(ex.StackTrace);

                return new ResponseModel1<ValidateTokenResponse>
                {
                    Message = new List<string> { ex.Message},
                    Model = null,
                };
            }
        }
        /// <summary>
        /// Creates a MultipartFormDataContent object containing form data and files extracted from the provided RegisterVM.
        /// </summary>
        /// <param name="register">The RegisterVM object containing the form data to be included in the MultipartFormDataContent.</param>
        /// <returns>A MultipartFormDataContent object containing form data and files extracted from the RegisterVM.</returns>
        private MultipartFormDataContent CreateFormDataContent(RegisterVM register)
        {
            try
            {
                // Every text field is added even when it is empty, with null replaced by "", so
                // the set of parts sent never depends on which fields were filled.
                var formDataContent = new MultipartFormDataContent();
                // Part names come from nameof, so renaming a RegisterVM property also renames the
                // form field the server binds.
                formDataContent.Add(new StringContent(register.Id ?? string.Empty), nameof(register.Id));
                formDataContent.Add(new StringContent(register.FirstName ?? string.Empty), nameof(register.FirstName));
                formDataContent.Add(new StringContent(register.LastName ?? string.Empty), nameof(register.LastName));
                formDataContent.Add(new StringContent(register.Email ?? string.Empty), nameof(register.Email));
                formDataContent.Add(new StringContent(register.PhoneNumber ?? string.Empty), nameof(register.PhoneNumber));
                formDataContent.Add(new StringContent(register.Password ?? string.Empty), nameof(register.Password));
                formDataContent.Add(new StringContent(register.Designation ?? string.Empty), nameof(register.Designation));
                // DepartmentId is formatted with ToString rather than null-coalesced like the text
                // fields.
                formDataContent.Add(new StringContent(register.DepartmentId.ToString()), nameof(register.DepartmentId));
                formDataContent.Add(new StringContent(register.JoiningDate ?? string.Empty), nameof(register.JoiningDate));
                formDataContent.Add(new StringContent(register.EmployeeNumber ?? string.Empty), nameof(register.EmployeeNumber));
                formDataContent.Add(new StringContent(register.Address ?? string.Empty), nameof(register.Address));
                formDataContent.Add(new StringContent(register.PhoneNumber ?? string.Empty), nameof(register.PhoneNumber));
                // Months of experience before joining, under the name the backend stores it.
                formDataContent.Add(new StringContent(register.TotalExperience.ToString()), "ExperienceOnJoining");

                // ProfileImage is optional, and without it the form holds only text parts.
                if (register.ProfileImage != null)
                {
                    // OpenReadStream is given a maximum size, and a file larger than that makes
                    // reading fail with an exception.
                    var imageContent = new StreamContent(register.ProfileImage.OpenReadStream(5545728L));
                    // The third argument sends the browser file's name as the part's file name,
                    // alongside the field name ProfileImage.
                    formDataContent.Add(imageContent, nameof(register.ProfileImage), register.ProfileImage.Name);
                }

                // The returned content holds the open image stream, and it is not disposed here.
                return formDataContent;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
