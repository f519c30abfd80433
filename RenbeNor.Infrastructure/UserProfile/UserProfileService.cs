/*
 * Sends user-profile and employee requests to a remote API through the GET, POST, PUT, DELETE and
 * form-data PUT helpers inherited from ApiService, and hands the results back as ResponseModel
 * values. Each public method builds a relative URL, sometimes with a query string taken from its
 * arguments, awaits one helper call, and either returns that result directly or copies its Message
 * and Model into a new ResponseModel. Profile edits that carry an image are first turned into
 * multipart form content by the two private builders. Failures are handled per method: many log to
 * the console and return a default or message-bearing model, AddAssignAwardAsync returns null, and
 * several methods and both builders rethrow. The class declares no state beyond the factory set in
 * the constructor, so the calls shown here need no particular order.
 */
using System.Net.Http.Headers;
using RenbeNor.Application.Interfaces.IServices.IApiServices;
using Newtonsoft.Json;
using RenbeNor.Application.Interfaces.IServices.IUserProfile;
using RenbeNor.Domain.Models.Account;
using RenbeNor.Domain.Models.Employee;
using RenbeNor.Domain.Models.Responses;
using RenbeNor.Domain.Models.Status;
using RenbeNor.Domain.Models.Technology;
using RenbeNor.Domain.Models.UserProfile;
using RenbeNor.Domain.ViewModels.Profile;
using RenbeNor.Domain.Common;

namespace RenbeNor.Infrastructure.Services.UserProfile
{
    /// <summary>
    /// Implements IUserProfileService on top of ApiService, so every request here goes through the
    /// base class helpers rather than through an HttpClient created in this class.
    /// </summary>
    public class UserProfileService : ApiService, IUserProfileService
    {
        /// <summary>
        /// Holds the same factory that the constructor also hands to the base class; it is assigned
        /// once and is readonly.
        /// </summary>
        private readonly IHttpClientFactory httpClient;
        /// <summary>
        /// The factory is passed to the ApiService base constructor first, then kept in the field.
        /// </summary>
        public UserProfileService(IHttpClientFactory httpClientFactory) : base(httpClientFactory)
        {
            httpClient = httpClientFactory;
        }

        /// <summary>
        /// Fetches the signed-in user's details from UserProfile/GetUserDetails with no query
        /// string; the helper is given default for its second parameter, while the other GET calls
        /// here pass only the URL.
        /// </summary>
        public async Task<ResponseModel<UserDetails>> GetUserProfileAsync()
        {

            try
            {
                string url = "UserProfile/GetUserDetails";

                var response = await this.GetAsync<UserDetails>(url, default);

               
               
                // A null helper result is turned into a response with the fixed message "No user
                // details found" and a null Model, so callers still get a non-null ResponseModel.
                if (response == null)
                    
                {
                    return new ResponseModel<UserDetails>
                    {
                        Message = new List<string> { "No user details found" },
                        Model = null,

                    };
                }

                // Only Message and Model are carried over into a new ResponseModel; any other data
                // on the helper's result is not passed on.
                return new ResponseModel<UserDetails>
                {
                    Message = response.Message,
                    Model = response.Model
                };


            }
            catch (Exception e)
            {
                // The exception text goes only to the console; the caller receives no sign of it
                // beyond the empty response below.
                Console.WriteLine(e.Message);
                // Returns a ResponseModel built by its parameterless constructor, so Message and
                // Model hold whatever that constructor leaves in them.
                return new ResponseModel<UserDetails>();
            }


        }

        /// <summary>
        /// Looks up one worked project by id, placing the id in the query string; for id 7 the URL
        /// is "UserProfile/GetUserProjectsById?id=7".
        /// </summary>
        public async Task<ResponseModel<UserWorkedProject>> GetUserProjectById(int userProjectId)
        {
            try
            {
                string url = $"UserProfile/GetUserProjectsById?id={userProjectId}";


                var response = await GetAsync<UserWorkedProject>(url);


                // This check tests Model rather than the response itself, so a reply without a
                // model gets the fixed "No user project found" message in place of the server's
                // messages; a null response would throw here and be handled by the catch block.
                if (response.Model == null)
                {
                    return new ResponseModel<UserWorkedProject>
                    {
                        Message = new List<string> { "No user project found" },
                        Model = null,

                    };
                }

                return new ResponseModel<UserWorkedProject>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception e)
            {
                // Logs with a prefix naming the method, then returns a default response.
                Console.WriteLine("An error occurred during GetUserProjectById: " + e.Message);
                return new ResponseModel<UserWorkedProject>();
            }
        }

        /// <summary>
        /// Looks up one tool entry by id; for id 3 the URL is "UserProfile/GetUserToolsById?id=3".
        /// </summary>
        public async Task<ResponseModel<UserTool>> GetUserToolById(int userToolId)
        {
            try
            {
                string url = $"UserProfile/GetUserToolsById?id={userToolId}";


                var response = await GetAsync<UserTool>(url);


                // Only a null helper result takes the fixed "No user tool found" path; a result
                // with a null Model is passed through as it stands.
                if (response == null)
                {
                    return new ResponseModel<UserTool>
                    {
                        Message = new List<string> { "No user tool found" },
                        Model = null,

                    };
                }

                return new ResponseModel<UserTool>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred during GetUserProjectById: " + e.Message);
                return new ResponseModel<UserTool>();
            }
        }

        /// <summary>
        /// Loads the technology options as a list of SelectList items from
        /// UserProfile/GetTechnologyList.
        /// </summary>
        public async Task<ResponseModel<List<SelectList>>> GetTechnologiesAsync()
        {
            try
            {
                string url = "UserProfile/GetTechnologyList";


                var response = await GetAsync<List<SelectList>>(url);

                // A null result yields "No technology found" with a null list, so callers must
                // handle a null Model rather than an empty list.
                if (response == null)
                {
                    return new ResponseModel<List<SelectList>>
                    {
                        Message = new List<string> { "No technology found" },
                        Model = null,

                    };
                }

                return new ResponseModel<List<SelectList>>
                {
                    Message = response.Message,
                    Model = response.Model
                };


            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: " + e.Message);
                return new ResponseModel<List<SelectList>>();
            }
        }

        /// <summary>
        /// Loads projects from the Project controller, not UserProfile; departmentId 2 gives
        /// "Project/GetAllProjects?DepartmentId=2", and 0 is sent as is.
        /// </summary>
        public async Task<ResponseModel<List<SelectList>>> GetProjectsAsync(int departmentId)
        {
            try
            {
                string url = $"Project/GetAllProjects?DepartmentId={departmentId}";


                var response = await GetAsync<List<SelectList>>(url);

                if (response == null)
                {
                    return new ResponseModel<List<SelectList>>
                    {
                        Message = new List<string> { "No projects found" },
                        Model = null,

                    };
                }

                return new ResponseModel<List<SelectList>>
                {
                    Message = response.Message,
                    Model = response.Model
                };


            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: " + e.Message);
                return new ResponseModel<List<SelectList>>();
            }
        }

        /// <summary>
        /// Requests the profile view model from UserProfile/GetUserProfileById; the URL carries no
        /// query string.
        /// </summary>
        public async Task<ResponseModel<ProfileVM>> GetUserProfileById(string userProfileId)
        {
            try
            {

                var url = $"UserProfile/GetUserProfileById";

                var response = await GetAsync<ProfileVM>(url);

                // A null result gives "No user found" and a null Model.
                if (response == null)
                {
                    return new ResponseModel<ProfileVM>
                    {
                        Message = new List<string> { "No user found" },
                        Model = null,

                    };
                }

                return new ResponseModel<ProfileVM>
                {
                    Message = response.Message,
                    Model = response.Model
                };



            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: " + e.Message);
                return new ResponseModel<ProfileVM>();
            }
        }

        /// <summary>
        /// Posts the project entry as the request body and expects the saved entry back.
        /// </summary>
        public async Task<ResponseModel<UserWorkedProject>> AddUserProjectAsync(UserWorkedProject userWorkedProject)
        {
            try
            {
                var url = $"UserProfile/AddUserWorkedProject";

                // CancellationToken.None is passed, so this request cannot be cancelled by the
                // caller.
                var response = await PostAsync<UserWorkedProject, UserWorkedProject>(url, userWorkedProject, CancellationToken.None);

                // When Model is null the server's messages are kept rather than replaced, so the
                // caller sees why the add failed; a null response would throw here and reach the
                // catch block.
                if (response.Model == null)
                {
                    return new ResponseModel<UserWorkedProject>
                    {
                        Message = response.Message,
                        Model = response.Model,

                    };

                }


                // On success the returned entry is the one sent back by the API, not the object
                // passed in.
                return new ResponseModel<UserWorkedProject>
                {
                    Message = response.Message,
                    Model = response.Model
                };

            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                return new ResponseModel<UserWorkedProject>();
            }
        }

        /// <summary>
        /// Posts a new tool entry to UserProfile/AddUserTool and returns the API's view of it.
        /// </summary>
        public async Task<ResponseModel<UserTool>> AddUserToolAsync(UserTool userTool)
        {
            try
            {
                var url = $"UserProfile/AddUserTool";
                // The body and reply types are both UserTool, and the request runs with no
                // cancellation.
                var response = await PostAsync<UserTool, UserTool>(url, userTool, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<UserTool>
                    {
                        Message = response.Message,
                        Model = response.Model,

                    };

                }


                // Message and Model from the API are copied into a fresh ResponseModel.
                return new ResponseModel<UserTool>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception e)
            {

                Console.WriteLine(e.Message);
                return new ResponseModel<UserTool>();
            }
        }

        /// <summary>
        /// Sends the edited project entry with PUT to UserProfile/UpdateUserWorkedProject and
        /// returns the updated entry.
        /// </summary>
        public async Task<ResponseModel<UserWorkedProject>> UpdateUserProjectAsync(UserWorkedProject userWorkedProject)
        {
            try
            {
                var url = $"UserProfile/UpdateUserWorkedProject";
                var response = await PutAsync<UserWorkedProject, UserWorkedProject>(url, userWorkedProject, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<UserWorkedProject>
                    {
                        Message = response.Message,
                        Model = response.Model,

                    };

                }


                // The API's messages and model are copied unchanged into a new response.
                return new ResponseModel<UserWorkedProject>
                {
                    Message = response.Message,
                    Model = response.Model
                };

            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred during UpdateUserProjectAsync: " + e.Message);
                return new ResponseModel<UserWorkedProject>();

            }
        }

        /// <summary>
        /// Sends the edited tool entry with PUT to UserProfile/UpdateUserTool.
        /// </summary>
        public async Task<ResponseModel<UserTool>> UpdateUserToolAsync(UserTool userTool)
        {
            try
            {
                var url = $"UserProfile/UpdateUserTool";
                var response = await PutAsync<UserTool, UserTool>(url, userTool, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<UserTool>
                    {
                        Message = response.Message,
                        Model = response.Model,

                    };

                }


                // Copies Message and Model from the PUT result into a new response.
                return new ResponseModel<UserTool>
                {
                    Message = response.Message,
                    Model = response.Model
                };
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred during UpdateUserToolAsync: " + e.Message);
                return new ResponseModel<UserTool>();

            }
        }

        /// <summary>
        /// Saves profile edits as multipart form data, so the optional image file travels with the
        /// text fields in one PUT request.
        /// </summary>
        public async Task<ResponseModel<ProfileVM>> UpdateUserProfileAsync(ProfileVM profile)
        {
            try
            {

                var url = $"UserProfile/UpdateProfile";
                // The form is built before the request; if building it throws, the catch below
                // logs and returns a response with a null Model.
                var formData = CreateFormDataContent(profile);
                var profVM = await PutFormDataAsync<ProfileVM, ProfileVM>(url, formData, CancellationToken.None);

                // A non-null Model from the API is returned as it is.
                if (profVM.Model != null)
                {
                    return new ResponseModel<ProfileVM>
                    {
                        Message = profVM.Message,
                        Model = profVM.Model,
                    };
                }
                else
                {
                    // When the API returns no model, an empty ProfileVM is supplied, so on this
                    // path callers get a non-null Model together with the API's messages; only the
                    // exception path yields a null Model.
                    return new ResponseModel<ProfileVM>
                    {
                        Message = profVM.Message,
                        Model = new ProfileVM()
                    };
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred during UpdateUserProfileAsync: " + e.Message);
                return new ResponseModel<ProfileVM>
                {
                    Model = null

                };
            }
        }

        /// <summary>
        /// Deletes a worked project by id, sent in the userProjectID query parameter; id 12 gives
        /// "UserProfile/DeleteUserWorkedProject?userProjectID=12".
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteUserProjectAsync(int projectId)
        {
            try
            {
                var url = $"UserProfile/DeleteUserWorkedProject?userProjectID={projectId}";

                var response = await DeleteAsync<bool>(url, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<bool>
                    {
                        Message = response.Message,
                        Model = response.Model,

                    };

                }

                // The bool Model carries the API's answer; the default response from the catch
                // block leaves Model at false.
                return new ResponseModel<bool>
                {
                    Message = response.Message,
                    Model = response.Model

                };
            }
            catch (Exception e)
            {

                Console.WriteLine(e.Message);
                return new ResponseModel<bool>();
            }
        }

        /// <summary>
        /// Deletes a tool entry, sending the id as userToolId; id 4 gives
        /// "UserProfile/DeleteUserTool?userToolId=4".
        /// </summary>
        public async Task<ResponseModel<bool>> DeleteToolAsync(int toolId)
        {
            try
            {
                var url = $"UserProfile/DeleteUserTool?userToolId={toolId}";
                var response = await DeleteAsync<bool>(url, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<bool>
                    {
                        Message = response.Message,
                        Model = response.Model,

                    };

                }

                // Message and the bool Model are copied from the DELETE result.
                return new ResponseModel<bool>
                {
                    Message = response.Message,
                    Model = response.Model

                };
            }
            catch (Exception e)
            {

                Console.WriteLine(e.Message);
                return new ResponseModel<bool>();
            }
        }

        /// <summary>
        /// Fetches an employee's profile details from the Employee controller by employee id.
        /// </summary>
        public async Task<ResponseModel<EmployeeProfileDto>> GetEmployeeProfileById(string empid, int departmentId)
        {
            {
                try
                {
                    // The id is appended by plain concatenation; empid "E12" gives
                    // "Employee/GetEmployeeProfileDetails?employeeId=E12".
                    string url = $"Employee/GetEmployeeProfileDetails?employeeId=" + empid;

                    var response = await GetAsync<EmployeeProfileDto>(url);

                    // A null result gives "No user found" and a null Model.
                    if (response == null)
                    {
                        return new ResponseModel<EmployeeProfileDto>
                        {
                            Message = new List<string> { "No user found" },
                            Model = null,

                        };
                    }

                    return new ResponseModel<EmployeeProfileDto>
                    {
                        Message = response.Message,
                        Model = response.Model
                    };


                }
                catch (Exception e)
                {
                    Console.WriteLine("An error occurred: " + e.Message);
                    return new ResponseModel<EmployeeProfileDto>();
                }
            }
        }

        /// <summary>
        /// Posts an award assignment and returns the helper's response directly, without copying
        /// it.
        /// </summary>
        public async Task<ResponseModel<string>> AddAssignAwardAsync(AssignAwardViewModel assignAwardView)
        {
            {
                try
                {
                    var url = $"Employee/AssignAward";

                    return await PostAsync<AssignAwardViewModel, string>(url, assignAwardView, CancellationToken.None);
                }
                catch (Exception e)
                {
                    Console.WriteLine("An error occurred: " + e.Message);
                    // Unlike most methods here, an exception returns null, so callers must check
                    // for null before reading Message or Model.
                    return null;
                }
            }
        }

        /// <summary>
        /// Loads managers for a dropdown, filtered by department when an id is given.
        /// </summary>
        public async Task<ResponseModel<List<SelectListManger>>> GetManagerList(int selectedDeptID)
        {
            try
            {
                string url = $"Employee/GetManagerList";
                // Zero means no filter: 0 gives "Employee/GetManagerList", while 5 gives
                // "Employee/GetManagerList?departmentId=5".
                if (selectedDeptID != 0)
                {
                    url += $"?departmentId={selectedDeptID}";
                }

                var response = await GetAsync<List<SelectListManger>>(url);

                // A null result gives "No Manager found" and a null list.
                if (response == null)
                {
                    return new ResponseModel<List<SelectListManger>>
                    {
                        Message = new List<string> { "No Manager found" },
                        Model = null,

                    };
                }

                return new ResponseModel<List<SelectListManger>>
                {
                    Message = response.Message,
                    Model = response.Model
                };


            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: " + e.Message);
                return new ResponseModel<List<SelectListManger>>();
            }
        }

        /// <summary>
        /// Sends the ActiveStatus body with PUT to Employee/UpdateEmployeeManagerAndStatus, the
        /// same endpoint UpdateEmployeeStatus uses, so the body alone decides what changes.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateEmployeeManager(ActiveStatus activeStatus)
        {

            try
            {
                string url = $"Employee/UpdateEmployeeManagerAndStatus";


                // The body type argument is object, so serialisation works from the runtime
                // ActiveStatus value.
                var response = await PutAsync<object, string>(url, activeStatus, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<string>
                    {
                        Message = new List<string> { "No Manager found" },
                        Model = null,

                    };
                }

                return new ResponseModel<string>
                {
                    Message = response.Message,
                    Model = response.Model
                };


            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: " + e.Message);
                return new ResponseModel<string>();
            }
        }

        /// <summary>
        /// Builds the multipart form for UpdateUserProfileAsync; the returned content is handed to
        /// the caller, which passes it to the form-data PUT.
        /// </summary>
        private MultipartFormDataContent CreateFormDataContent(ProfileVM profile)
        {
            try
            {

                var content = new MultipartFormDataContent();

                // Pass the existing data to the API
                content.Add(new StringContent(profile.Id ?? string.Empty), "Id");
                // Every text field is added even when empty, with null turned into an empty
                // string, so the API always receives the same set of part names.
                content.Add(new StringContent(profile.FirstName ?? string.Empty), "FirstName");
                content.Add(new StringContent(profile.LastName ?? string.Empty), "LastName");
                content.Add(new StringContent(profile.Email ?? string.Empty), "Email");
                content.Add(new StringContent(profile.SkypeMail ?? string.Empty), "SkypeMail");
                content.Add(new StringContent(profile.DepartmentId ?? string.Empty), "DepartmentId");
                content.Add(new StringContent(profile.Designation ?? string.Empty), "Designation");
                content.Add(new StringContent(profile.Skills ?? string.Empty), "Skills");
                // The joiningDate property is sent under the part name "JoiningDate", matching the
                // capitalised names of the other parts.
                content.Add(new StringContent(profile.joiningDate ?? string.Empty), "JoiningDate");
                content.Add(new StringContent(profile.EmployeeNumber ?? string.Empty), "EmployeeNumber");
                content.Add(new StringContent(profile.Address ?? string.Empty), "Address");
                content.Add(new StringContent(profile.PhoneNumber ?? string.Empty), "PhoneNumber");
                // ExperienceOnJoining is converted with ToString, so it is sent in the current
                // culture's number format.
                content.Add(new StringContent(profile.ExperienceOnJoining.ToString()), "ExperienceOnJoining");

                // Add the image to the request only if it exists
                if (profile.ProfileImageBytes != null)
                {
                    // The file's read stream is wrapped in StreamContent; it is read only when the
                    // request body is sent, so the file must still be readable at that point.
                    var imageContent = new StreamContent(profile.ProfileImageBytes.OpenReadStream(5545728));
                    // The part is named "ProfileImage" and carries the file's Name as its file
                    // name; no content type is set on it here.
                    content.Add(imageContent, "ProfileImage", profile.ProfileImageBytes.Name);
                }

                // Without an image the form holds only the text parts, and the API receives no
                // "ProfileImage" part.
                return content;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Sends a manager's edits to an employee profile with PUT to
        /// Employee/UpdateEmployeeProfileDetails.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateUserByManagerProfileAsync(UpdateEmployeeByManager employeeProfileDto)
        {
            try
            {
                var url = $"Employee/UpdateEmployeeProfileDetails";
                var response = await PutAsync<UpdateEmployeeByManager, string>(url, employeeProfileDto, CancellationToken.None);

                // A null result gives the fixed "No Manager found" message.
                if (response == null)
                {
                    return new ResponseModel<string>
                    {
                        Message = new List<string> { "No Manager found" },
                        Model = null,

                    };
                }

                return new ResponseModel<string>
                {
                    Message = response.Message,
                    Model = response.Model
                };

            }
            catch (Exception e)
            {

                Console.WriteLine("An error occurred: " + e.Message);
                // Unlike the other catch blocks, this one returns the error to the caller as two
                // messages, a fixed "An error occurred" line followed by the exception text.
                return new ResponseModel<string>
                {
                    Message = new List<string> { "An error occurred", e.Message },
                    Model = null,

                };
            }
        }

        /// <summary>
        /// Sends the same ActiveStatus PUT as UpdateEmployeeManager, to the same endpoint and with
        /// the same null handling.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateEmployeeStatus(ActiveStatus activeStatus)
        {
            try
            {
                string url = $"Employee/UpdateEmployeeManagerAndStatus";
                var response = await PutAsync<object, string>(url, activeStatus, CancellationToken.None);

                if (response == null)
                {
                    return new ResponseModel<string>
                    {
                        Message = new List<string> { "No Manager found" },
                        Model = null,

                    };
                }

                return new ResponseModel<string>
                {
                    Message = response.Message,
                    Model = response.Model
                };


            }
            catch (Exception e)
            {
                Console.WriteLine("An error occurred: " + e.Message);
                return new ResponseModel<string>();
            }
        }

        /// <summary>
        /// Returns the helper's result for the user's projects unchanged; exceptions are not
        /// handled here and reach the caller.
        /// </summary>
        public async Task<ResponseModel<List<UserWorkedProject>>> GetProjects()
        {
            try
            {
                var url = $"UserProfile/GetUserProjects";
                return await GetAsync<List<UserWorkedProject>>(url);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the user's tool list from UserProfile/GetUserTools unchanged, with exceptions
        /// passed on to the caller.
        /// </summary>
        public async Task<ResponseModel<List<UserTool>>> GetTools()
        {
            try
            {
                var url = $"UserProfile/GetUserTools";
                return await GetAsync<List<UserTool>>(url);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Fetches employee status rows for a manager, filtered by the month, year, employee and
        /// department in the pagination model.
        /// </summary>
        public async Task<ResponseModel<List<GetEmployeeStatus>>> GetEmployeeStatusByManager(PaginationModel pagination)
        {
            try
            {
                // The four values are interpolated in that order; Month 4 and DepartmentId 2 give
                // "...?Month=4&Year=...&EmployeeId=...&departmentId=2".
                var url = $"EmployeeStatus/GetEmployeeStatusByManager?Month={pagination.Month}&Year={pagination.Year}&EmployeeId={pagination.EmployeeId}&departmentId={pagination.DepartmentId}";
                return await GetAsync<List<GetEmployeeStatus>>(url);

            }
            catch (Exception e)
            {
                throw e;
            }

        }

        /// <summary>
        /// Sends the new email with PUT and returns the API's response directly; errors propagate
        /// to the caller.
        /// </summary>
        public async Task<ResponseModel<string>> UpdateUserEmailAsync(UpdateEmail email)
        {
            try
            {
                var url = $"UserProfile/UpdateUserEmail";
                return await PutAsync<UpdateEmail, string>(url, email, CancellationToken.None);

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Uploads only a new profile image as form data and returns the API's response without
        /// copying it.
        /// </summary>
        public async Task<ResponseModel<UpdateProfileImage>> UpdateProfileImageAsync(UpdateProfileImage profileImage)
        {
            try
            {
                var url = $"UserProfile/UpdateProfileImage";
                var formData = UpdateProfileFormDataContent(profileImage);
                return await PutFormDataAsync<UpdateProfileImage, UpdateProfileImage>(url, formData, CancellationToken.None);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds the image-only form used by UpdateProfileImageAsync: the Id part is always sent,
        /// and the image part only when a file is present.
        /// </summary>
        private MultipartFormDataContent UpdateProfileFormDataContent(UpdateProfileImage profile)
        {
            try
            {
                var content = new MultipartFormDataContent();

                // Pass the existing data to the API
                content.Add(new StringContent(profile.Id ?? string.Empty), "Id");

                // Add the image to the request only if it exists
                if (profile.ProfileImage != null)
                {
                    var imageContent = new StreamContent(profile.ProfileImage.OpenReadStream(5545728));
                    // The image part is labelled image/jpeg for every file, while
                    // CreateFormDataContent sets no content type on its image part.
                    imageContent.Headers.ContentType = new MediaTypeHeaderValue("image/jpeg");
                    // The part name "ProfileImage" matches the one used by CreateFormDataContent.
                    content.Add(imageContent, "ProfileImage", profile.ProfileImage.Name);
                }

                return content;
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Posts an employee password reset to the Account controller and returns the API's
        /// response directly.
        /// </summary>
        public async Task<ResponseModel<string>> ResetPassswrord(EmployeeResetPassword EmployeeResetPassword)
        {
            try
            {
                var url = $"Account/ResetEmployeePassword";
                return await PostAsync<EmployeeResetPassword, string>(url, EmployeeResetPassword, CancellationToken.None);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // On an exception the message is logged and a default response is returned.
                return new ResponseModel<string>();
            }

        }
    }
}
