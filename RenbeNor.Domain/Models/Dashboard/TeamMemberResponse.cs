/*
 * TeamMember holds one member's profile fields, all as strings, including joining date and
 * experience. TeamMemberResponse pairs a team lead with a list of these members, the same
 * TeamMember type that GetTeamAndProductivityResponse uses.
 */
using System.Collections.Generic;

namespace RenbeNor.Domain.Models.Dashboard
{
    public class TeamMember
    {
        public string teamMemberId { get; set; }
        public string teamMemberName { get; set; }
        public string teamMemberExperienceOnJoining { get; set; }
        public string teamMemberJoiningDate { get; set; }
        public string teamMemberProfilePicture { get; set; }
        public string teamMemberDesignation { get; set; }
    }

    public class TeamMemberResponse
    {
        public string? teamLeadId { get; set; }
        public string? teamLeadName { get; set; }
        public string? teamLeadProfilePicture { get; set; }
        public List<TeamMember> teamMembers { get; set; }
    }
}
