/*
 * Describes a tool tied to a user, with validation on the description, the technology and the
 * optional network and local URLs.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RenbeNor.Domain.Models.UserProfile
{
    public class UserTool
    {
        public int Id { get; set; }
       
        [StringLength(1000, ErrorMessage = "Description length can't exceed 1000 characters")]
        [Required]
        public string Description { get; set; }

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Network URL.")]
        public string? NetworkUrl { get; set; } 

        [RegularExpression(@"^https?://([a-zA-Z0-9\-\.]+)(:\d+)?(/[\S]*)?$", ErrorMessage = "Invalid Local URL.")]
        public string? LocalUrl { get; set; } 
       
        public DateTime? DateTime { get; set; }
       
        public string? ApplicationUsersId { get; set; }
       
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings.
        /// </summary>
        [Required]
        public string Technology { get; set; }
    }
}
