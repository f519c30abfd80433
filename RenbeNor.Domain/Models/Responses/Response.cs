/*
 * Collects the envelope types that wrap API results, plus a few payloads. The envelopes differ in
 * shape. Some carry an int StatusCode with one Message string. Response<T> carries a Success flag.
 * ResponseModel1<T> and ErrorResponse carry lists of messages. Status updates are reported either
 * as ResponseItem entries in success and failure lists, or flattened into separate status and
 * message lists.
 */
using Newtonsoft.Json;

using System.Collections.Generic;

using RenbeNor.Domain.Models.Clients;

using RenbeNor.Domain.Models.EmployeeStatus;

using RenbeNor.Domain.Models.Projects;

using RenbeNor.Domain.Models.Technology;

using RenbeNor.Domain.Models.UserProfile;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace RenbeNor.Domain.Models.Responses

{

    public class ListResponseModel

    {

        public int StatusCode { get; set; }

        public string Message { get; set; }



        /// <summary>
        /// Model is a List&lt;object&gt;, so each entry has to be cast before use.
        /// </summary>
        public List<object> Model { get; set; }

    }



    public class Response<T>

    {

        /// <summary>
        /// Success starts as true, so a Response&lt;T&gt; reports success unless code sets it to
        /// false.
        /// </summary>
        public bool Success { get; set; } = true;

        public string Message { get; set; }

        public string ValidationErrors { get; set; }

        public T Data { get; set; }

    }

    public class ResponseModel
    {
        public int StatusCode { get; set; }
        public string Message { get; set; }
  
        /// <summary>
        /// Model is typed as object, so the receiver must cast it or deserialise it again into the
        /// expected type.
        /// </summary>
        public object Model { get; set; }

        public int TotalCount { get; set; }

    }
    public class ResponseModel1<T>
    {
        /// <summary>
        /// Message starts as an empty list so messages can be added straight away. Model starts at
        /// default(T), which is null for reference types.
        /// </summary>
        public ResponseModel1()
        {
            Message = new List<string>();
            Model = default; 
        }
        [JsonProperty("message")]
        public List<string> Message { get; set; }

        [JsonProperty("model")]

        public T Model { get; set; }

    }

    public class ResponseModelProjectStatus
    {

        public List<string> message { get; set; }
        public object model { get; set; }

    }

    public class LeadCountModal
    {
        public int openLeadCount { get; set; }
    }


    public class ErrorResponse

    {

        public List<string> Message { get; set; } = new List<string>();

    }



    public class PaginatedClients

    {

        public int TotalCount { get; set; }

        public List<ClientModel>? Results { get; set; }

    }



    public class LoginResponseModel

    {

        [JsonProperty("token")]

        public string Token { get; set; }

    }



    public class Error

    {

        public Status status { get; set; }

        public Error error { get; set; }

    }



    public class Status

    {

        public int id { get; set; }

        public string applicationUsersId { get; set; }

        public int projectID { get; set; }

        public DateTime date { get; set; }

        public string moduleId { get; set; }

        public string memo { get; set; }

        public int upworkHours { get; set; }

        public int fixedHours { get; set; }

        public int offlineHours { get; set; }

        public bool isSVNUpdated { get; set; }

        public bool updatedClient { get; set; }

        public bool markAsLeave { get; set; }

        public int profileId { get; set; }



    }



    public class AddUpdateStatusResponseModel<TResponse>
    {
        public System.Collections.Generic.List<string> Message { get; set; }
        public ResponseModelDetails<TResponse> Model { get; set; }
    }

    public class ResponseModelDetails<TResponse>
    {
        public System.Collections.Generic.List<ResponseItem<TResponse>> Success { get; set; }
        public System.Collections.Generic.List<ResponseItem<TResponse>> Failure { get; set; }
    }

    /// <summary>
    /// The TResponse parameter is not used inside this type. Status is always an
    /// EmployeeStatusModel, whatever type argument is given.
    /// </summary>
    public class ResponseItem<TResponse>
    {
        public EmployeeStatusModel Status { get; set; }
        public System.Collections.Generic.List<string> ErrorMessages { get; set; }
    }

    /// <summary>
    /// Statuses and messages sit in separate lists, and no field ties a message to a particular
    /// status.
    /// </summary>
    public class CombinedStatusResponseModel 
    {
        public List<EmployeeStatusModel> SuccessStatuses { get; set; }
        public List<EmployeeStatusModel> FailureStatuses { get; set; }
        public List<string> SuccessMessages { get; set; }
        public List<string> FailureMessages { get; set; }
        public List<string> GeneralMessages { get; set; }
    }



    /// <summary>
    /// Duration is an int, while InTime and OutTime are full DateTime values. All punches are held
    /// in one PunchRecords string.
    /// </summary>
    public class GetBioMatricAttendanceLogsResponse
    {

        [JsonProperty("employeeCode")]

        public string EmployeeCode { get; set; }



        [JsonProperty("attendanceDate")]

        public DateTime AttendanceDate { get; set; }



        [JsonProperty("status")]

        public string Status { get; set; }



        [JsonProperty("statusCode")]

        public string StatusCode { get; set; }



        [JsonProperty("duration")]

        public int Duration { get; set; }



        [JsonProperty("inTime")]

        public DateTime InTime { get; set; }



        [JsonProperty("outTime")]

        public DateTime OutTime { get; set; }



        [JsonProperty("punchRecords")]

        public string PunchRecords { get; set; }


        /// <summary>
        /// NotMapped makes Entity Framework skip this property when it maps the type. With no
        /// JsonProperty attribute, Newtonsoft uses the name EmployeeName.
        /// </summary>
        [NotMapped]

        public string EmployeeName { get; set; }

    }



    public class TechnologiesResponseModel

    {

        public int StatusCode { get; set; }

        public string Message { get; set; }
        /// <summary>
        /// Model starts as an empty list, so it is non-null on a fresh instance.
        /// </summary>
        public List<SelectList> Model { get; set; } = new List<SelectList>();

    }



    public class UserToolResponseModel

    {

        public int StatusCode { get; set; }

        public string Message { get; set; }

        /// <summary>
        /// Model starts as a new UserTool instance rather than null.
        /// </summary>
        public UserProfile.UserTool Model { get; set; } = new UserProfile.UserTool();

    }

    



}
