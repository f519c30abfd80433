/*
 * Shapes employee data passed between the application and its API: employee rows and the two
 * envelopes that wrap them, feedback, project and tool listings, award assignment, team-lead and
 * all-user listings, pending requests, and sales persons grouped by department. Several types
 * describe the same person with different field types. For example, joining date and experience
 * are strings in GetEmployeeByTL but nullable numbers and dates in AllUserResponseModel, so
 * converting between them needs parsing. Only the types with JsonProperty attributes pin their
 * JSON key names.
 */
using RenbeNor.Domain.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using RenbeNor.Domain.ViewModels.Users;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;

namespace RenbeNor.Domain.Models.Employee
{
    /// <summary>
    /// profileImage and ProfileImage are two distinct properties that differ only in case, so
    /// setting one leaves the other unchanged.
    /// </summary>
    public class EmployeeModel
    {
        public string EmployeeID { get; set; }
        public string employeeUserName { get; set; }
        public string profileImage { get; set; }
        public string employeeNumber { get; set; }
        public string Designation { get; set; }
        public string Department { get; set; }
        public string Email { get; set; }
        public int EmpStatus { get; set; }
        public string ResponseMessage { get; set; }
        public string ProfileImage { get; set; }
        public int? experienceOnJoining { get; set; }
        public DateTime? joiningDate { get; set; }
    }

    /// <summary>
    /// Wraps a list named Model in a status code and message. EmployeeResponseModel instead pairs a
    /// count with Results.
    /// </summary>
    public class EmployeeResponse
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
        public List<EmployeeModel> Model { get; set; }
    }

    /// <summary>
    /// TotalCount is its own field and is not computed from Results, so it can differ from
    /// Results.Count.
    /// </summary>
    public class EmployeeResponseModel
    {
        public int TotalCount { get; set; }
        public List<EmployeeModel> Results { get; set; }
    }

    public class FeedbackDetail
    {
        public string applicationUserId { get; set; }
        public string assessmentMonth { get; set; }
        public string performance { get; set; }
        public string mentorName { get; set; }
        public bool recommendedSalary { get; set; }
        public string skillSet { get; set; }
    }

    public class EmployeeProjectsViewModel
    {
        public string ProjectName { get; set; }
        public string Technology { get; set; }
        public string Description { get; set; }
        public string ProductionURL { get; set; }
        public string SvnURL { get; set; }
        public string LiveURL { get; set; }
        public string LocalURL { get; set; }
    }

    public class EmployeeToolsViewModel
    {
        public string Description { get; set; }
        public string Technology { get; set; }
        public string NetworkURL { get; set; }
        public string LocalURL { get; set; }
    }

    public class AwardListViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Base64Image { get; set; }
    }

    public class AssignAwardViewModel
    {
        [Required]
        public int Id { get; set; }

        public int BadgeId { get; set; }

        public string UserId { get; set; }

        /// <summary>
        /// Model validation rejects a null or empty BadgeDescription with the given message.
        /// BadgeId and UserId carry no validation attributes.
        /// </summary>
        [Required(ErrorMessage = "Description cannot be empty!")]
        public string BadgeDescription { get; set; }
    }

    /// <summary>
    /// Every property is nullable except ProjectCount. Dates and experience arrive as text and must
    /// be parsed before any comparison.
    /// </summary>
    public class GetEmployeeByTL
    {
        // Constructor
        public GetEmployeeByTL() { }
        // Properties
        public string? Id { get; set; }
        public string? FirstName { get; set; }
        public string? LastName { get; set; }
        public string? Email { get; set; }
        public string? PhoneNumber { get; set; }
        public string? profileImageName { get; set; }
        public string? Designation { get; set; }
        public string? EmployeeNumber { get; set; }
        public string? Address { get; set; }
        public string? ExperienceOnJoining { get; set; }
        public string? JoiningDate { get; set; }
        public int ProjectCount { get; set; }
        public List<UserBadgeViewModel>? badges { get; set; }
    }

    /// <summary>
    /// JsonProperty fixes the keys, so renaming a property does not change the JSON. Experience and
    /// ExperienceOnJoining are separate values, one a double and one an int.
    /// </summary>
    public class AllUserResponseModel
    {
        public AllUserResponseModel() { }
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("experience")]
        public double? Experience { get; set; }

        [JsonProperty("designation")]
        public string Designation { get; set; }

        [JsonProperty("projects")]
        public int Projects { get; set; }

        [JsonProperty("experienceOnJoining")]
        public int? ExperienceOnJoining { get; set; }

        [JsonProperty("profileImage")]
        public string ProfileImage { get; set; }

        [JsonProperty("joiningDate")]
        public DateTime? JoiningDate { get; set; }

        [JsonProperty("awards")]
        public List<UserBadgeViewModel> Awards { get; set; }
    }
    public class AllUserResponse
    {
        [JsonProperty("totalCount")]
        public int TotalCount { get; set; }

        [JsonProperty("results")]
        public List<AllUserResponseModel> Results { get; set; }
    }

    /// <summary>
    /// Uses lower-case property names with no attributes, so the JSON keys match them as written.
    /// </summary>
    public class GetEmployeeByTLResponse
    {
        // Properties
        public int totalCount { get; set; }
        public List<GetEmployeeByTL> results { get; set; }
    }

    public class GetListOfNewRequest
    {
        public string employeeID { get; set; }
        public string employeeUserName { get; set; }
        public string profileImage { get; set; }
        public string designation { get; set; }
        public string department { get; set; }
        public string email { get; set; }
        public int empStatus { get; set; }
        /// <summary>
        /// teamAdminId and responseMessage are typed object, so Newtonsoft fills them with either a
        /// primitive value or a JToken, depending on the JSON. Readers must check the runtime type.
        /// </summary>
        public object teamAdminId { get; set; }
        public object responseMessage { get; set; }
    }
    public class GetListOfNewRequestResponse
    {
        public int totalCount { get; set; }
        public List<GetListOfNewRequest> results { get; set; }
    }

    /// <summary>
    /// Groups sales persons under a department name, with each SalesPerson holding an id and a
    /// display name.
    /// </summary>
    public class SalesPersonsReponse
    {
        [JsonProperty("departmentName")]
        public string departmentName { get; set; }

        [JsonProperty("salesPersons")]
        public List<SalesPerson> salesPersons { get; set; }
    }
    public class SalesPerson
    {
        [JsonProperty("id")]
        public string id { get; set; }

        [JsonProperty("name")]
        public string name { get; set; }
    }
}
