/*
 * Response shapes for team productivity and project modules. GetTeamsProductivityResponse carries
 * one team lead's hours and percentage, and GetTeamAndProductivityResponse adds the lead's picture
 * and a TeamMember list. The two module classes hold per-module hour breakdowns, dates and status
 * fields. None of them computes anything, so every value is whatever the code that builds them
 * sets.
 */
using System;
using System.Collections.Generic;

namespace RenbeNor.Domain.Models.Dashboard
{
    public class GetTeamsProductivityResponse
    {
        public string teamLeadId { get; set; }

        public string teamLeadName { get; set; }

        public double productivityHours { get; set; }

        public double expectedProductivityHours { get; set; }

        /// <summary>
        /// Stored as given; nothing here derives it from productivityHours and
        /// expectedProductivityHours.
        /// </summary>
        public double productivityPercentage { get; set; }
    }

    public class GetTeamAndProductivityResponse
    {
        public string teamLeadId { get; set; }
        public string teamLeadName { get; set; }
        public string teamLeadProfilePicture { get; set; }
        public double productivityHours { get; set; }
        public double expectedProductivityHours { get; set; }
        public double productivityPercentage { get; set; }
        /// <summary>
        /// Null unless assigned, since no list is created by default.
        /// </summary>
        public List<TeamMember> teamMembers { get; set; }
    }

    public class ProjectModuleDetail
    {
        public string? moduleName { get; set; }
        public double upworkHours { get; set; }
        public double fixedHours { get; set; }
        public double nonBillableHours { get; set; }
        public double totalHours { get; set; }
        public double billingHours { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset value reads as DateTime.MinValue rather than null.
        /// </summary>
        public DateTime approvalDate { get; set; }
        public string? moduleStatus { get; set; }
        public string? paymentStatus { get; set; }
        public double approvedHours { get; set; }
        public string? moduleId { get; set; }
    }

    public class ModuleDetailsModel
    {
        public DateTime createdOn { get; set; }
        public DateTime updatedOn { get; set; }
        public string? updatedBy { get; set; }
        public string? createdBy { get; set; }
        /// <summary>
        /// Plain doubles that default to 0, so an unset value cannot be told apart from a real
        /// zero.
        /// </summary>
        public double existingHours { get; set; }
        public string id { get; set; }
        public string? name { get; set; }
        public int projectId { get; set; }
        public double estimatedHours { get; set; }
        public DateTime deadline { get; set; }
        public DateTime approvalDate { get; set; }
        public string? paymentStatus { get; set; }
        public string approvedBy { get; set; }
        public string? moduleStatus { get; set; }
        /// <summary>
        /// Typed as object, so notes of any shape are held without conversion.
        /// </summary>
        public object? moduleNotes { get; set; }
    }

}
